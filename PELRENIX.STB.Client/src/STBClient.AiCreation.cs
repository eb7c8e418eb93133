/*
 * Builds and maintains the flight-board rows for AI aircraft in the simulator's flight table.
 * Aircraft the simulator reports as already present are passed one by one to FSNewFlightCreated
 * while a load bar tracks progress. Aircraft that STB asks the simulator to create are matched to
 * a template in _stbAiBroker by request id and given their new object id. Each is then merged into
 * a prediction row found by schedule id, or added as a new row. Warp replacements and circular
 * plans are built from a warped flight's row, and schedules already listed in
 * _scheduleAssociations, which maps plan or schedule ids to the aircraft flying them, are skipped.
 * Per-airport arrival and departure counts in the airport cache rise and fall with row contents;
 * an airport is evicted when its count reaches zero and its counts are rebuilt from AI when they
 * go negative.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.ServiceModel;
using System.Collections.Generic;
using Ut2SqliteInterface;
using Ut2Interface;
using ExternalSharing;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Airline;
using CONFIGURATION_DATA = PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA;
using static PELRENIX.Simulator.Objects.Flights;

namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : Form
    {
        /// <summary>
        /// The Obsolete attribute with error set to true makes any call to this method a
        /// compile-time error. The body turns a UT2 turnaround cached for the arrived object into
        /// its next departure. With no cache entry it adds an incomplete record, and a DBFlightID
        /// of -1 gives a not-in-service record. Otherwise it fetches the onward flight, remaps its
        /// id into the plan id range, and either updates a matching prediction row or adds a new
        /// record tied to the schedule.
        /// </summary>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private void FSNextNonBglFlightSchedule_Deprecated(uint fsObjectId, ref AI_FIXED_DATA_GROUP aiData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FSNextNonBglFlightSchedule: Object #{0}# at {1} is a non-BGL schedule flightData", fsObjectId, aiData.atIcao);

            // Set departure as at airport- will be overwritten for real UT2 info
            aiData.departureIcao = aiData.atIcao;
            aiData.weekDayL = Int32.MaxValue;

            PlaneInfo planeInfo;
            // A miss means no turnaround was cached for this object; the flight is still added so
            // it appears on the board, only without onward UT2 details.
            if (!_ut2TurnArounds.TryGetValue(fsObjectId, out planeInfo))
            {
				if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNextNonBglFlightSchedule: AI #{0}# is incomplete, so the next flight is listed with incomplete scheduling data.", fsObjectId);
                DataRow flightRecord = CreateFlightRecord(fsObjectId, ref aiData, null);
                AddFlight(fsObjectId, flightRecord, false);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSNextNonBglFlightSchedule: Not BGL nor UT2");
                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsNextNonBglFlightSchedule: Retreived ut2 data {0} for arrived AI #{1}#", Ut2Ai.PlaneInfoToString(planeInfo), fsObjectId);
            
            // Remove from cache- after this point we exit the method, either by returning or throwing an exception
            _ut2TurnArounds.Remove(fsObjectId);

            // A DBFlightID of -1 is handled as having no onward flight: the record is added but
            // marked not in service, and no plan id or schedule association is made.
            if (planeInfo.DBFlightID == -1)
            {
                DataRow flightRecord = CreateFlightRecord(fsObjectId, ref aiData, null);
                InternalData intData = (InternalData)flightRecord[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                SetNotInService(flightRecord, intData);

                AddFlight(fsObjectId, flightRecord, false);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsNextNonBglFlightSchedule: next departure is Not in Service, terminates here.");
                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNextNonBglFlightSchedule: Getting ut2 onward departure Flight Data for AI #{0}# using ut2 data {1}", fsObjectId, Ut2Ai.PlaneInfoToString(planeInfo));
            // The return value is not used; the AirportICAO and PublicFlightNumber fields of
            // planeInfo are read after this call.
            _ut2Database.GetFlight(planeInfo.DBFlightID, planeInfo);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNextNonBglFlightSchedule: Retreived ut2 onward departure Flight Data {0} for AI #{0}#", Ut2Ai.PlaneInfoToString(planeInfo), fsObjectId);

            // UT2 values for it
            string[] icao = planeInfo.AirportICAO.Split(',');
            // Both strings are split on commas and only the second element is kept, e.g.
            // "EGLL,KJFK" gives KJFK; a value with no comma makes the [1] index throw
            // IndexOutOfRangeException.
            aiData.arrivalIcao = icao[1];

            string[] code = planeInfo.PublicFlightNumber.Split(',');
            aiData.flightNumber = code[1];

            // Remap into plan id range and check dbid doesn't exceed allowed range.
            Ut2SqliteData.ID_MAP map = _ut2Database.GetScheduleIdMap(planeInfo.DBPath);
            // The UT2 database id is offset into the block of plan ids mapped for its database
            // path, e.g. a map starting at 100000 and id 25 give plan id 100025.
            uint planId = (uint)planeInfo.DBFlightID + map.start;

            // Ids beyond map.end are rejected with InvalidOperationException before any record for
            // the departure exists; the turnaround cache entry has already been removed by then.
            if (planId > map.end)
                throw new InvalidOperationException(
                    String.Format("FsNextNonBglFlightSchedule: UT2 dbId {0} exceeds permitted range {1}-{2} in database {3}.",
                                planeInfo.DBFlightID,
                                map.start,
                                map.end,
                                planeInfo.DBPath));

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsNextNonBglFlightSchedule: Using ut2 dbId {0}, schedule id {1} from database {2} for next departure.", planeInfo.DBFlightID, planId, planeInfo.DBPath);
            
            // Find Completed ut2 prediction flight - in which case update it
            if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.PREDICTIONS)
            {
                // In predictions mode the plan id is also the row key, so a prediction built
                // earlier for this schedule is found directly; a miss falls through to creating a
                // new record below.
                DataRow predictionFlight = _aiDataTable.Rows.Find(planId);    // id column is primary key
                if (predictionFlight == null)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNextNonBglFlightSchedule: Predicted flight for plan id {0} ut2 data {1} not found for AI #{2}#", planId, Ut2Ai.PlaneInfoToString(planeInfo), fsObjectId);
                }
                else
                {
                    // The existing prediction row is updated in place, so no second record is
                    // added for this object.
                    UpdatePredictedUt2Flight(fsObjectId, planeInfo, null, predictionFlight, planId);

                    // Increment counter in datatable, fs will not report it this time
                    IncreaseAirportCounts(predictionFlight);
                    // Parking comes from the simulator data for this object and is normalised
                    // before being stored on the prediction row.
                    predictionFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = NormalizeParkingData(aiData.parking);

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSNextNonBglFlightSchedule UpdatePredicted");
                    return;
                }
            }

            // Reached when predictions are off or no prediction row exists; the record is added
            // first, so even a duplicate departure is listed before being marked not in service.
            DataRow flightData = CreateFlightRecord(fsObjectId, ref aiData, null);
            AddFlight(fsObjectId, flightData, false);

            // If AI already exists, mark this as NIS
            uint existingAiid;
            // A hit means another AI object is already flying this plan id, so this one would be a
            // second aircraft on the same schedule.
            if (_scheduleAssociations.TryGetValue(planId, out existingAiid)) 
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsNextNonBglFlightSchedule: Next departure for arrived flight #{0}# already exists as #{1}#.  The arrived flight is placed not in service.", fsObjectId, existingAiid);
                InternalData intData = (InternalData)flightData[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                SetNotInService(flightData, intData);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsNextNonBglFlightSchedule: Not in Service.");
                return;
            }

            // Update actual prediction from UT2 cached data
            if (planeInfo != null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsNextNonBglFlightSchedule: Updating next departure #{0}# with UT2 cache data {1}", fsObjectId, Ut2Ai.PlaneInfoToString(planeInfo));
                InternalData intData = (InternalData)flightData[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                UpdateIncompleteFlight(fsObjectId, flightData, intData, planeInfo);
                // The association is recorded after the update, so a later arrival for the same
                // plan id takes the not-in-service branch above.
                CreateScheduleAssociation(planId, fsObjectId);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSNextNonBglFlightSchedule");
        } 

        /// <summary>
        /// Adds one departure at the departure airport and, only when the row holds a non-null,
        /// non-empty arrival ICAO, one arrival at the arrival airport. DecreaseAirportCounts
        /// applies the same rules in reverse, so the counts stay balanced only if both see the same
        /// row contents.
        /// </summary>
        private void IncreaseAirportCounts(DataRow flight)
        {
			// The object id is read only for tracing, so the cast runs only when verbose tracing
			// is on.
			if (TraceLogEx.traceSwitch.TraceVerbose) 
			{
				uint simId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
				TraceLogEx.Write("> IncreaseAirportCounts, AI:#{0}#", simId);
			}
            string departureIcao = (string)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];

            Airport departure1 = _cacheManager.airports.Get(departureIcao, true);
            departure1.IncreaseDeparturesCount();

            Airport arrival1 = null;
            if (flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] != DBNull.Value)
            {
                string arrivalIcao = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                if (arrivalIcao != "")
                {
                    arrival1 = _cacheManager.airports.Get(arrivalIcao, true);
                    arrival1.IncreaseArrivalsCount();
                }
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) if (arrival1 == null) TraceLogEx.Write("< IncreaseAirportCounts, Departures:{0},  No Arrival Airport.", departure1);
                else TraceLogEx.Write("< IncreaseAirportCounts, Arrivals:{0}, Departures:{1},", arrival1, departure1);
        }

        /// <summary>
        /// Mirrors IncreaseAirportCounts, but passes each decrement outcome to
        /// HandleDecreaseAirportCountResult, which may evict the airport from the cache or rebuild
        /// its counts.
        /// </summary>
        private void DecreaseAirportCounts(DataRow flight)
        {
			if (TraceLogEx.traceSwitch.TraceVerbose) 
			{
				uint simId = (uint)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
				TraceLogEx.Write("> DecreaseAirportCounts, AI:#{0}#", simId);
			}

            string departureIcao = (string)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            Airport departure = _cacheManager.airports.Get(departureIcao, true);
            Airport.DECREASE_MOVEMENT_OUTCOME decreaseOutcome = departure.DecreaseDeparturesCount();
            // The departure outcome is handled right away, so any eviction or reset happens before
            // the arrival airport is fetched.
            HandleDecreaseAirportCountResult("Departures", departure, decreaseOutcome);

            Airport arrival = null;
            if (flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] != DBNull.Value)
            {
                string arrivalIcao = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                if (arrivalIcao != "")
                {
                    arrival = _cacheManager.airports.Get(arrivalIcao, true);
                    decreaseOutcome = arrival.DecreaseArrivalsCount();
                    HandleDecreaseAirportCountResult("Arrivals", arrival, decreaseOutcome);
                }
            }
            if(TraceLogEx.traceSwitch.TraceVerbose) if (arrival == null) TraceLogEx.Write("< DecreaseAirportCounts, Departures:{0},  No Arrival Airport.", departure);
                                                    else TraceLogEx.Write("< DecreaseAirportCounts, Arrivals:{0}, Departures:{1},", arrival, departure);
        }

		/// <summary>
		/// Common handling of decrease move count errors to consolidate actions and logging.
		/// </summary>
		private void HandleDecreaseAirportCountResult(string direction, Airport airport, Airport.DECREASE_MOVEMENT_OUTCOME outcome)
		{
			// Outcomes other than NO_FLIGHTS and BELOW_ZERO need no action and leave the switch
			// untouched.
			switch (outcome)
			{
				case Airport.DECREASE_MOVEMENT_OUTCOME.NO_FLIGHTS:
					// When the count drops to zero, the airport is dropped from the
					// cache. The next Get reloads it.
					_cacheManager.airports.RemoveFromCache(airport.icaoCode);
					break;
				case Airport.DECREASE_MOVEMENT_OUTCOME.BELOW_ZERO:
                    // Both counts are rebuilt by counting the AI flights that use this ICAO and
                    // cast to short for SetMovementCounts. For example, three flights arriving and
                    // one departing reset the airport to 3 arrivals and 1 departure.
                    int calcArrivals = CalculateArrivalCount(airport.icaoCode);
                    int calcDepartures = CalculateDepartureCount(airport.icaoCode);

					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("HandleDecreaseAirportCountResult: SPOT Airport count below zero at {0}, resetting to arrivals {1}, departures {2} from AI.", airport, calcArrivals, calcDepartures);
					airport.SetMovementCounts((short)calcArrivals, (short)calcDepartures);
					break;
			}
		}

        /// <summary>
        /// Called every time an FSConnection level event indicates that a simulator object has been created.  The
        /// STBClient then requests the details of the new aircraft from the simulator.
        /// </summary>
        /// <param name="fsObjectId">The Simulator aircraft Object ID for this new arrival or departure.</param>
        protected void FSNewAIObjectCreated(uint fsObjectId)
        {
            // Nothing is added to the flight table here; only the request for the aircraft's
            // details is made.
            RequestDataForNewAircraft(fsObjectId);            
        }
        /// <summary>
        /// Called every time the simulator sends us the details of an aircraft it is already aware of
        /// </summary>
        protected void FsAircraftList(uint entry, uint totalEntries, uint fsObjectId, AI_FIXED_DATA_GROUP aiData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSAircraftList: Receiving object #{0}#, entry {1} out of {2}.", fsObjectId, entry, totalEntries);
            
            // Entries are numbered from 1, so the first entry sets up the load bar with one step
            // per aircraft, e.g. 40 entries give a range of 1 to 40 starting at 1.
            if (entry == 1)
            {
                SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.LOADING_FLIGHTS);
                BoardLoadBar.Minimum = 1;
                BoardLoadBar.Maximum = (int)totalEntries;
                BoardLoadBar.Visible = true;
                BoardLoadBar.Value = 1;
                BoardLoadBar.Step = 1;
            }

            BoardLoadBar.PerformStep();
            // Each listed aircraft takes the same path as a newly created one, so rows for
            // aircraft already in the simulator are built by FSNewFlightCreated.
            FSNewFlightCreated(fsObjectId, ref aiData);

            // Completion is detected only when entry equals totalEntries; that is when periodic
            // signals are requested, the load bar is hidden and the connection state leaves
            // LOADING_FLIGHTS.
            if (entry == totalEntries)
            {
                RequestPeriodicSignal();

                BoardLoadBar.Visible = false;

                // The state after loading depends on whether the simulator is already flying when
                // the last entry arrives.
                if (_simRunState == StbSimConnect.SIMULATOR_RUN_STATE.FLYING)
                    SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING_FIRST_TIME);
                else
                    SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_STOPPED);
            }
        }

        protected void FSViewAIList(uint entry, uint totalEntries, uint fsObjectId)
        {
        }

        // This method creates the replacement flight to take the place of
        // one that warped.
        private DataRow CreateWarpReplacement(uint fsObjectId, DataRow warpedFlight, InternalData warpedIntData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.CreateWarpReplacement: Warped AI #{0}#.", fsObjectId);

            // Just do a simple cast to get required airports
			string departureIcao = (string) warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
            string arrivalIcao = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            // The departure airport comes from the warped flight's DEPARTURE_AIRPORT_ICAO.
            Airport departure = _cacheManager.airports.Get(arrivalIcao, false);
            string remote = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            Airport remoteAirport = _cacheManager.airports.Get(remote, false);

            // Simple flight plan with a complex schedule
            uint scheduleFlightPlanId = FlightPlan.ToFlightPlanId(warpedIntData.scheduleId);
            // The warped flight's schedule id is converted to its flight plan id, and
            // GetNextDepartureFlight finds the next departure on that plan; any errorMsg ends the
            // method with null and no row.
            NextDepartureFlightBean nextFlight = GetNextDepartureFlight(warpedFlight, scheduleFlightPlanId);
            if (nextFlight.errorMsg != null)
            {
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("< CreateWarpReplacement: An error occurred while creating the next departure flight information for AI #{0}#.  Error: {1}", fsObjectId, nextFlight.errorMsg);
                return null;
            }

            long departureTimeZulu = nextFlight.departureTimeZ.Absolute;
            long departureSimLocal = nextFlight.departureTimeL.Absolute;
            // Seconds since local midnight, e.g. a local absolute time of 90000 gives 3600, which
            // is 01:00. complexSchedule.id, built from this plan and time of day, is what is
            // checked against _scheduleAssociations.
            int daySeconds = (int)(departureSimLocal % 86400L);

            FlightSchedule complexSchedule = new FlightSchedule(nextFlight.flightPlan, (uint)daySeconds);

            // Only plans with a positive id are checked; a hit means another AI already flies this
            // schedule, so null is returned and no replacement row is built.
            if (nextFlight.flightPlan.id > 0)
            {
                uint existingPlanForSchedule;
                if (_scheduleAssociations.TryGetValue(complexSchedule.id, out existingPlanForSchedule))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< CreateWarpReplacement: STB Flight #{0}#, plan {1} already exists as AI #{2}#.  Deleted STB Flight.", fsObjectId, complexSchedule.id, existingPlanForSchedule);
                    return null;
                }
            }

            // Replacement flight has same characteristics as warped flight
            InternalData intData = new InternalData();

            // Look up the airline in the database of packaged airlines to format the flight code.
            string callsign = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
            string flightCode;
            CONFIGURATION_DATA scheduledAirline;
            // When the callsign is a packaged airline, its flight type and IATA code format the
            // flight code; otherwise the warped flight's own type is used with no IATA code.
            if (_airlineDatabase.TryGetValue(callsign, out scheduledAirline))
                flightCode = FormatFlightCode(scheduledAirline.flightType,
                                              scheduledAirline.iataCode,
                                              nextFlight.flightPlan.flightNumber);
            else
                flightCode = FormatFlightCode(warpedIntData.flightType, null, nextFlight.flightPlan.flightNumber);

            // NewRow only creates a row with the table's schema; it is not added to the table
            // here, and the caller decides what to do with it.
            DataRow flightRecord = _aiDataTable.NewRow();

            flightRecord[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId;

            string simArrivalIcao = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            // The replacement departs from the warped flight's arrival airport and heads to the
            // plan's remote airport.
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = simArrivalIcao;

            flightRecord[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = nextFlight.flightPlan.remoteAirport;

            // STB & the client need zulu for ulimate calculation purposes
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = departureTimeZulu;

            // Each time is stored as a zulu absolute value and also as a local string formatted
            // against the current sim time and time zone offset, together with its local weekday.
            StbDateTimeAdapter sim = new StbDateTimeAdapter((ulong)departureTimeZulu, _simTime.timeZoneOffset);
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = sim.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None);
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = sim.GetDayOfWeek(RoundingMethod.None);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.CreateWarpReplacement Replacement flight departure local time: {0}", sim);

            long arrivalTimeZulu = nextFlight.arrivalTimeZ.Absolute;
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = arrivalTimeZulu;

            sim = new StbDateTimeAdapter((ulong)arrivalTimeZulu, _simTime.timeZoneOffset);
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = sim.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None);
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = sim.GetDayOfWeek(RoundingMethod.None);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbClient.CreateWarpReplacement Replacement flight arrival local time: {0}", sim);

            // A replacement starts at the gate. FsNewAICreatedByStb checks for this BOARDING state
            // on a warp replacement to request a gate once the aircraft exists.
            intData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.BOARDING;
            intData.normalisedArrivalState = NORMALISED_ARRIVAL_STATE.NO_VALUE;

            flightRecord[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];

            flightRecord[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = callsign;
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(intData.normalisedDepartureState, FLIGHT_TYPE.PASSENGER);
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(intData.normalisedArrivalState, FLIGHT_TYPE.PASSENGER);

            flightRecord[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE];
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState(intData.fsState);

            flightRecord[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = warpedFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE];

            // Internal data
            flightRecord[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = intData;

            flightRecord[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState("no data");
            intData.stbOperatedFlight = STB_OPERATED_TYPE.WARP_REPLACEMENT;
            intData.flightType = warpedIntData.flightType;
            intData.fsFlightNumber = nextFlight.flightPlan.flightNumber;

            intData.fsAircraftName = warpedIntData.fsAircraftName;
            intData.scheduleTimeZone = warpedIntData.scheduleTimeZone;
            // The BGL schedule type and the WARP_REPLACEMENT tag are what FsNewAICreatedByStb uses
            // to link the row back to the warped flight and to count it.
            intData.scheduleType = SCHEDULE_TYPE.BGL;
            intData.coordinates = warpedIntData.coordinates;
            intData.initialFsState = "sleep";

            intData.scheduleId = complexSchedule.id;
            intData.flightPlanId = nextFlight.flightPlan.id;

            // In summary mode no link to the warped object is kept, which matches
            // FsNewAICreatedByStb skipping the replaced-flight lookup in that mode.
            if (_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY)
                intData.replaces = fsObjectId;
            
            Airport departureAirport = _cacheManager.airports.Get(simArrivalIcao, false);
            Airport arrivalAirport = _cacheManager.airports.Get(nextFlight.flightPlan.remoteAirport, false);
            // Pre-boarding start is computed from the zulu departure and both airports, fetched
            // from the cache by ICAO.
            intData.preBoardStartTimeA = CalcPreboardAbsTime(fsObjectId, SCHEDULE_TYPE.BGL, departureTimeZulu, departureAirport, arrivalAirport);

            // Case folding applies only to the two airport descriptions and the flight code; other
            // text columns are stored as read.
            if (_liveSettings.foldToUpperCase)
            {
                flightRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = departureAirport.description.ToUpper();
                flightRecord[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = arrivalAirport.description.ToUpper();
                flightRecord[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flightCode.ToUpper();
            }
            else
            {
                flightRecord[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = departureAirport.description;
                flightRecord[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = arrivalAirport.description;
                flightRecord[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = flightCode;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                WriteNewFlightMessage("< CreateWarpReplacement: Replacement flight details ", flightRecord);
                TraceLogEx.Write(intData.ToString());
            }

            return flightRecord;
        }

        /// <summary>
        /// Builds a plan that repeats weekly and leaves from the warped flight's departure airport
        /// 45 to 134 minutes after the current zulu time of day. The plan keeps the warped flight's
        /// block time, and its day comes from the sim's zulu day converted to plan-day numbering.
        /// </summary>
        private FlightPlan MakeCircularFlightPlan(uint fsObjectId, DataRow warpedFlight, InternalData deadIntData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("MakeCircularFlightPlan: Making a circular flight plan for AI #{0}.", fsObjectId);

            int simDayOfWeek = FsTime.ConvertSimDayToPlanDay(_simTime.simDayZ);
            int warpMinutes = _simTime.daySecondsZ / 60;

            // Depart between 45 and 134 minutes after the warp
            int departMinutes = warpMinutes + 45 + RandomNumbers.generator.Next(90);
            // A departure past midnight is brought back into the day, e.g. minute 1465 becomes 25,
            // and the day of week is converted.
            if (departMinutes >= 1440)
            {
                departMinutes -= 1440;

                // Crossed midnight
                simDayOfWeek = FsTime.ConvertPlanDayToSimDay(simDayOfWeek);
            }

            long oldArrival = (long)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME];
            long oldDeparture = (long)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
            // Block time is the warped flight's scheduled arrival minus departure in seconds,
            // truncated to whole minutes, e.g. 7290 seconds gives 121.
            long oldFlightSeconds = (oldArrival - oldDeparture);
            long flightMinutes = (oldFlightSeconds / 60); 

            // Times are minutes into the week, 1440 a day and 10080 a week, so an arrival past the
            // end of the week wraps, e.g. day 6 minute 1400 is 10040 and a 120-minute flight
            // arrives at 80.
            int departWeekMinute = (simDayOfWeek * 1440) + departMinutes;
            int arriveWeekMinute = departWeekMinute + (int)flightMinutes;
            if (arriveWeekMinute >= 10080) arriveWeekMinute -= 10080;
            StbTime departAt = new StbTime(FsScaledTime.REPEAT_PERIOD.ONE_WEEK, departWeekMinute, arriveWeekMinute);

            string departureIcao = (string)warpedFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
            FlightPlan flightPlan = new FlightPlan(departAt, departureIcao, deadIntData.fsFlightNumber);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("MakeCircularFlightPlan: Created circular flight plan {0}", flightPlan);

            return flightPlan;	
        }

		private void WriteNewFlightMessage(string caller, DataRow flight)
		{
			// Writes one trace line with id, flight code, day, time, description and ICAO for
			// departure and arrival, then airline names and aircraft details; DBNull columns are
			// appended as empty text.
			StringBuilder logMessage = new StringBuilder();
			logMessage.Append(caller);
			logMessage.Append("Simulator ID:#"); 
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID]);
			logMessage.Append("#, Flt#: "); 
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER]);
			logMessage.Append(", From: "); 
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK]);
			logMessage.Append("-");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME]);
			logMessage.Append(" "); 
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION]);
			logMessage.Append(" (");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO]);
			logMessage.Append("), To: ");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK]);
			logMessage.Append("-");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME]);
			logMessage.Append(" "); 
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION]);
			logMessage.Append(" (");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]);
			logMessage.Append("), Airline:");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME]);
			logMessage.Append(" (");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME]);
			logMessage.Append("), Aircraft: ");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID]);
			logMessage.Append(" (");
            logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE]);
			logMessage.Append(", ");
			logMessage.Append(flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE]);
			logMessage.Append(")");
			
			TraceLogEx.Write(logMessage.ToString());			
		}
        /// <summary>
        /// Runs when the simulator confirms an aircraft STB asked it to create, with requestId
        /// keying the template in _stbAiBroker. The template is taken out, given the new object id
        /// and linked to any flight it replaces. The aircraft is then counted and subscribed to
        /// updates, merged into a prediction row or added, and finally handled by its operated
        /// type.
        /// </summary>
        protected void FsNewAICreatedByStb(uint requestId, uint fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FSNewAICreatedBySTB: AI #{0}# created in using details from AI #{1}#.", fsObjectId, requestId);
            
            // Ignore while the sim is still loading- its undeterministic whether or not we'll see a valid aiDataBroker
            if (_statistics.aiCounter.IsZero())
            {
                // The pending template is dropped so no later call can match it.
                if(_stbAiBroker.ContainsKey(requestId))
                    _stbAiBroker.Remove(requestId);

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSNewAICreatedBySTB: No AI currently under simulation.");
                return;
            }

            // Get matching STB Operated Flight Data Row
            StbOperatedFlight aiDataBroker;
            // With no template there is no record to show for the new aircraft, so the simulator
            // object itself is deleted.
            if (!_stbAiBroker.TryGetValue(requestId, out aiDataBroker))
            {
                DeleteFsStbManagedAi(fsObjectId);
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSNewAICreatedBySTB: Cannot find new flight record. STB AI #{0}# is deleted.", fsObjectId);
                return;
            }

            // Removed before use, so each request id is consumed at most once.
            _stbAiBroker.Remove(requestId);

            // Update new flight data
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNewAiCreatedByStb STB Operated Flight Template: " + aiDataBroker.ToString());

			// The template still holds the object id it was built from, which for a warp
			// replacement is the warped aircraft, so it is read before being overwritten; zero
			// means there is no predecessor.
			uint replacedId = (uint) aiDataBroker.record[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
			DataRow flight = aiDataBroker.record;
			flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId;

            InternalData intData = (InternalData)(aiDataBroker.record[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS]);

            // Setting replacedBy on the old row makes the two rows point at each other; if the old
            // row cannot be found, ArgumentException is thrown before any counter or subscription
            // changes.
            if (replacedId != 0 && intData.stbOperatedFlight == STB_OPERATED_TYPE.WARP_REPLACEMENT && _liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY )
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNewAiCreatedBySTB: STB AI #{0}# is a replacement for deleted AI #{1}#.", fsObjectId, replacedId);
                DataRow replaced = FindReplacedFlight(replacedId, fsObjectId);
                if (replaced == null) throw new ArgumentException(String.Format("Could not find replaced flight #{0}# data, STB operated AI #{1}#", replacedId, fsObjectId));

                InternalData replacedData = (InternalData)replaced[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                replacedData.replacedBy = fsObjectId;
            }

            // Warp replacements created at the gate request a gate from the simulator
            if (intData.stbOperatedFlight == STB_OPERATED_TYPE.WARP_REPLACEMENT &&
                intData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.BOARDING )
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNewAiCreatedBySTB: AI created on ground.  Requesting gate.");
                RequestFsStbFlightArrivalGate(fsObjectId);
            }            


            // Record the new STB AI in the simulator aircraft count
            _statistics.aiCounter.Increment();

            // Add the STB Flight ID to a list of all flights currently operated by STB & subscribe to its updates
            _stbOperatedFlightIDs.Add(fsObjectId);
            SubscribeToAIUpdates(fsObjectId);

            // Use the predicted flight for this schedule if there is one, otherwise add the new flight
            uint scheduleId = intData.scheduleId;
            // Prediction rows are keyed by schedule id, so an existing one takes in the new
            // aircraft's data and becomes the row used from here on, including the intData read
            // back from it.
            DataRow predictedFlight = _aiDataTable.Rows.Find(scheduleId);
            if (predictedFlight != null)
            {
                UpdatePredictedStbOpFlight(predictedFlight, aiDataBroker.record, fsObjectId);
                flight = predictedFlight;
                intData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
            }
            else
            {
                AddFlight(fsObjectId, aiDataBroker.record, true);
            }

			// The callsign is read from whichever row is now in use, prediction or template.
			string atcCallsign = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];

			// Confident we are in the simulator, send the ATC Defaults back.
			SetFsAiAtcData(fsObjectId, intData.fsFlightNumber, atcCallsign);

			// Warp replacements and depart-now flights return inside the switch; approach-now
			// breaks out, and any other type ends the method once the ATC data is sent.
			switch (intData.stbOperatedFlight) 
			{
                case STB_OPERATED_TYPE.WARP_REPLACEMENT:
                    // _stbWarpAircraft and _stbNowAircraft count STB-created aircraft by type;
                    // depart-now flights have no counter here.
                    _stbWarpAircraft++;

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSNewAiCreatedBySTB: Warp Replacement.");
                    return;

				case STB_OPERATED_TYPE.APPROACH_NOW:
					_stbNowAircraft++;

                    Language.Dialogue("Created STB Approach Now Flight " + FormatFlightDescription(flight) + ".", Language.MsgSeverity.Info, this);

					// Can delete the STB Planner flight plan for the aircraft
                    if (!_fsIsRemote)
                    {
                        // The planner file is named from scheduleDuplicateOf and is deleted only
                        // when _fsIsRemote is false.
                        string flightPlanPath = FlightPlanner.FormatFlightPlanPath(intData.scheduleDuplicateOf);
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNewAiCreatedBySTB: Deleteing flight plan {0}", flightPlanPath);

                        File.Delete(flightPlanPath);
                    }

					if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSNewAiCreatedBySTB: Approach Now");
                    break;

                case STB_OPERATED_TYPE.DEPART_NOW:
                    string errorMsg = null;
                    // Only StbUserException is caught, and its failure is reported both in the box
                    // message and in the dialogue; other exceptions leave this method.
                    try
                    { 
                        DepartMaterialisedAiNow (fsObjectId, flight);
                    }
                    catch (StbUserException ex)
                    {
                        DisplayBoxMessage(String.Format("{0}: Unable to automatically depart flight {1}", _simLocalTimeHHMM, FormatFlightDescription(flight)));
                        errorMsg = ex.ToString();

                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSNewAiCreatedBySTB: {0}\n\n{1}", errorMsg, ex.ToString());
                    }

					StringBuilder msg = new StringBuilder();
                    msg.Append("Created STB Depart Now Flight ");
                    msg.Append(FormatFlightDescription(flight));
                    msg.Append(".");

                    if(errorMsg == null)
                    {
                        Language.Dialogue(msg.ToString(), Language.MsgSeverity.Info, this);

                    }
                    else
                    {
                        // The error text came from ex.ToString(), so it includes the exception
                        // type and stack trace.
                        msg.Append("\n\n.However an error occurred while trying to automatically depart the flight:\n\n");
                        msg.Append(errorMsg);
                         
                        Language.Dialogue(msg.ToString(), Language.MsgSeverity.Error, this);
                    }


					if(TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FSNewAiCreatedBySTB: Scheduled Depart Now");
					return;
			}
        }

        /// <summary>
        /// Finds the row of the flight that a replacement replaces, first by its own id, then
        /// outside summary mode through the id recorded in _terminatedArrivals. It returns null in
        /// summary mode and throws ArgumentException when neither lookup knows the id. It can also
        /// return null if the terminated id has no row, which the caller turns into an
        /// ArgumentException.
        /// </summary>
        private DataRow FindReplacedFlight(uint replacedId, uint fsObjectId)
        {
            DataRow replaced = _aiDataTable.Rows.Find(replacedId);
            if (replaced == null)
            {
                // IF in summary mode, then we expect the arrival to have been removed already
                if (_liveSettings.displayMode == StbSettings.DISPLAY_MODE.SUMMARY)
                    return null;

                // Look for it amongst terminated flights
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FindReplacedFlight: Replaced flight #{0}# not found.  Checking terminated flights...", replacedId);
                uint tereminatedId;
                if (!_terminatedArrivals.TryGetValue(replacedId, out tereminatedId))
                    throw new ArgumentException(String.Format("Could not find replaced flight #{0}# id, STB operated AI #{1}#", replacedId, fsObjectId));

                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FindReplacedFlight: Replaced flight #{0}# is terminated as #{1}#", replacedId, tereminatedId);
                replaced = _aiDataTable.Rows.Find(tereminatedId);
            }

            return replaced;
        }
    }
}
