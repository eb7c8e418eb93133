/*
 * Keeps the board's flight table, airport cache and window look in step with user settings and
 * live simulator data. When a flight plan arrives for a flight whose arrival airport is still
 * blank, the arrival airport is filled in, along with default times if the settings ask for them.
 * Diagnostic routines write counts to the trace log and cross-check the flight table, the schedule
 * association map and the airport arrival/departure counters; the airport check also prunes cached
 * airports that no flight uses. The settings dialogue edits a clone of the live settings. After it
 * closes, changed lookup tables are re-applied to every row by UpdateTableText, and a committed
 * clone replaces the live settings before ApplyGUISettings and its helpers restyle the window.
 * Rows are told apart by object-id band: 1–2999999999 materialised, 3000000000–3999999999
 * predicted, 4000000000 and above terminated.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using static PELRENIX.STB.Messages.Language;

namespace PELRENIX.STB.Client
{
    public abstract partial class STBClient : Form
    {
        #region Private Methods
        /// <summary>
        /// Completes a flight row from flight-plan data that was received separately. The row is
        /// found by primary key using fsObjectId, and it is changed only while its arrival ICAO is
        /// still the empty string, so a row whose arrival is already set is left alone.
        /// </summary>
        protected void FSAINonBGLFlightPlan(UInt32 fsObjectId, ref PELRENIX.Simulator.Objects.Aircraft.AI_FIXED_DATA_GROUP nonBGL_AIData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> FSAINonBglFlightPlan AI #{0}#.", fsObjectId);
        
            // Rows.Find searches by the table's primary key, so fsObjectId must be the key value
            // of the flight's row.
            DataRow aiEntry = _aiDataTable.Rows.Find(fsObjectId);

            String arrIcao = (String)aiEntry[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
            // Filling the arrival only when it is blank keeps the airport's arrival counter below
            // from being raised twice for the same flight.
            if (arrIcao == "")
            {
                Airport arrAirport = _cacheManager.airports.Get(nonBGL_AIData.arrivalIcao, true);
                // The airport's arrival counter now includes this flight, which is the per-airport
                // total that CheckAirportCounts later compares against the rows.
                arrAirport.IncreaseArrivalsCount();

                aiEntry[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO]        = nonBGL_AIData.arrivalIcao;
                // The description text is upper-cased only when foldToUpperCase is set; the ICAO
                // code is stored exactly as received.
                if (_liveSettings.foldToUpperCase)
                    aiEntry[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = arrAirport.description.ToUpper();
                else
                    aiEntry[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = arrAirport.description;

                // Default times are written only when at least one of the two settings is on;
                // otherwise only the arrival airport is changed.
                if (_liveSettings.defaultNonBglArrTime || _liveSettings.defaultNonBglDepTime)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSAINonBglFlightPlan AI #{0}#. TimeDefaults: defaultNonBglArrTime {1}, defaultNonBglDepTime {2}", 
                        fsObjectId, _liveSettings.defaultNonBglArrTime, _liveSettings.defaultNonBglDepTime);
                    // The current scroll position of both views is recorded before the time
                    // columns are written and restored afterwards, so the visible positions come
                    // back to where they were after the row edits.
                    ScrollManagers sm = new ScrollManagers(new FlightScrollManager(_upperView), new FlightScrollManager(_lowerView));
                    sm.RecordScrollPosition();
                    if (_liveSettings.defaultNonBglDepTime)
                    {
                        // The departure keeps the raw absolute time, plus a day-of-week value and
                        // a display string that are worked out in the aircraft's own time zone.
                        aiEntry[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME]  = nonBGL_AIData.absoluteTime;
                        StbDateTimeAdapter adapter = new StbDateTimeAdapter((ulong)nonBGL_AIData.absoluteTime, nonBGL_AIData.timeZone);
                        aiEntry[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK]        = adapter.GetDayOfWeek(RoundingMethod.NearestMinute);
                        // The display string is formatted against the current simulator time and
                        // time-zone offset, and rounded to the nearest minute, so it is relative
                        // to "now" in the simulator.
                        String departure_time                            = adapter.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.NearestMinute);
                        if (_liveSettings.foldToUpperCase)
                            aiEntry[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME]     = departure_time.ToUpper();
                        else
                            aiEntry[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME]     = departure_time;
                    }

                    // Only the absolute arrival time is set; no arrival local-time text is written
                    // here. Both scheduled times get the same absoluteTime value from the plan
                    // data.
                    if (_liveSettings.defaultNonBglArrTime)
                        aiEntry[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME]    = nonBGL_AIData.absoluteTime;

                    sm.RecoverScrollPosition();
                }
            }
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< FSAINonBglFlightPlan.");
        }

        /// <summary>
        /// Writes a snapshot of table, collection and cache sizes to the trace log. Unlike the
        /// verbose-gated traces elsewhere, every line here is written without checking the trace
        /// switch.
        /// </summary>
        private void ReportIntegrity()
        {
            TraceLogEx.Write("ReportIntegrity: Current directory: " + Directory.GetCurrentDirectory());
            TraceLogEx.Write("ReportIntegrity: Total Memory Consumption reported by GC: {0}", GC.GetTotalMemory(false));
            // The filters below use the enum member name as the column name, for example
            // "FS_OBJECT_ID >= 3000000000 AND FS_OBJECT_ID < 3999999999". The DataColumn must
            // therefore be named exactly like the enum member.
            TraceLogEx.Write("ReportIntegrity: aiDataTable Rows: {0}", _aiDataTable.Rows.Count);
            // predicted flights
            String filter = String.Format("{0} >= {1} AND {2} < {3}",
                AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(),
                3000000000u,
                AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(),
                3999999999u);
            DataRow[] predictedFlights = _aiDataTable.Select(filter);
            TraceLogEx.Write("ReportIntegrity: Predicted Flights: {0}", predictedFlights.Length);
            // materialised flights
            filter = String.Format("{0} >= {1} AND {2} < {3}",
                AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(),
                1u,
                AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(),
                2999999999u);
            DataRow[] materialisedFlights = _aiDataTable.Select(filter);
            // The materialised band is counted without excluding the user aircraft's id, so the
            // user's row is included if it has one.
            TraceLogEx.Write("ReportIntegrity: Materialised Flights (may include user simobject): {0}", materialisedFlights.Length);

            // terminated flights
            filter = String.Format("{0} >= {1}",
                AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID.ToString(),
                4000000000u);
            DataRow[] terminatedFlights = _aiDataTable.Select(filter);
            TraceLogEx.Write("ReportIntegrity: Terminated Flights: {0} ", terminatedFlights.Length);
            TraceLogEx.Write("ReportIntegrity: User Aircraft Simulator Object ID: {0}", UserAircraft.simObjectId);
            // simObjectId is nullable; the row lookup runs only when a user aircraft id is
            // present.
            if (UserAircraft.simObjectId != null)
            {
                DataRow userAircraftFlight = _aiDataTable.Rows.Find(UserAircraft.simObjectId.Value);
                if (userAircraftFlight == null)
                    TraceLogEx.Write("ReportIntegrity: user aircraft does not have a flight record");
                else
                    TraceLogEx.Write("ReportIntegrity: user aircraft has flight record: " + FormatFlightDescription(userAircraftFlight));
            }

            TraceLogEx.Write("ReportIntegrity: terminatedArrivals count " + _terminatedArrivals.Count.ToString());
            TraceLogEx.Write("ReportIntegrity: aiLogoTable Rows " + _airlineLogoCache.Rows.Count.ToString());
            TraceLogEx.Write("ReportIntegrity: aiEventRegistrationCounter " + _aiEventRegistrationCounter.ToString());
            TraceLogEx.Write("ReportIntegrity: aiAircraftCount " + _statistics.aiCounter.GetValue().ToString());
            TraceLogEx.Write("ReportIntegrity: stbWarpAircraft " + _stbWarpAircraft.ToString());
            TraceLogEx.Write("ReportIntegrity; stbNowAircraft " + _stbNowAircraft.ToString());
            TraceLogEx.Write("ReportIntegrity: stbOperatedFlightIds Count " + _stbOperatedFlightIDs.Count.ToString());
            // GetDuplicateCount returns text, so it is concatenated directly into the log line.
            TraceLogEx.Write("ReportIntegrity: duplicateFlights " + GetDuplicateCount());
            TraceLogEx.Write("ReportIntegrity: stbAiBroker Count " + _stbAiBroker.Count.ToString());
            TraceLogEx.Write("ReportIntegrity: scheduleAssociations Count " + _scheduleAssociations.Count.ToString());
            TraceLogEx.Write("ReportIntegrity: arrivalsParking Count " + _arrivalsParking.Count.ToString());
            TraceLogEx.Write("ReportIntegrity: workQueue Count " + _workQueue.Count.ToString());
            TraceLogEx.Write("ReportIntegrity: incompeteAI Count " + _incompleteAI.Count.ToString());
            TraceLogEx.Write("ReportIntegrity: notInService Count " + _notInService.ToString());
            if (_cacheManager.airports != null)
                TraceLogEx.Write("ReportIntegrity:  Airport Cache Count " + _cacheManager.airports.GetCount().ToString());
        }

        /// <summary>
        /// Counts the rows whose IS_A_DUPLICATE column is true, using a DataTable.Select filter,
        /// and returns the count as a string for logs and dialogue labels.
        /// </summary>
        private String GetDuplicateCount()
        {
            String filter = String.Format("{0} = TRUE",
                AI_DATA_TABLE_COLUMNS.IS_A_DUPLICATE.ToString());
            DataRow[] dupRows = _aiDataTable.Select(filter);
            return dupRows.Length.ToString();
        }

        /// <summary>
        /// Cross-checks the schedule-id to object-id map against the flight rows in both
        /// directions. It only writes "SPOT" trace lines; neither the map nor the rows are changed.
        /// </summary>
        private void VerifyScheduleAssociations()
        {
            TraceLogEx.Write("> VerifyScheduleAssoications");
            // First, we'll do forwards checks, from assoications to
            // flights
            foreach (var scheduleAssoc in _scheduleAssociations)
            {
                // With no user aircraft, GetValueOrDefault yields 0, so this test compares against
                // 0.
                if (scheduleAssoc.Value == UserAircraft.simObjectId.GetValueOrDefault())
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT User Aircraft for schedule id {0}, fsObjectId #{1}#",
                        scheduleAssoc.Key, scheduleAssoc.Value);
                    continue;
                }
                // Predicted flights can hold associations without a matching row relationship, so
                // ids in the predicted band are logged and skipped rather than checked.
                if (scheduleAssoc.Value >= 3000000000u &&
                    scheduleAssoc.Value <= 3999999999u)
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT Predidcted Flight for schedule id {0}, fsObjectId #{1}#",
                        scheduleAssoc.Key, scheduleAssoc.Value);
                    continue;
                }
                // if here, we have an association that should correspond to
                // an AI Flght
                DataRow associatedFlight = _aiDataTable.Rows.Find(scheduleAssoc.Value);
                if (associatedFlight == null)
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT Flight missing for schedule id {0}, fsObjectId #{1}#",
                        scheduleAssoc.Key, scheduleAssoc.Value);
                    continue;
                }
                // The per-flight state object in INTERNAL_FLIGHT_DETAILS is cast directly. Every
                // row reached here is expected to hold an InternalData value in that column.
                InternalData id = (InternalData)associatedFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                if (id.stbOperatedFlight == STB_OPERATED_TYPE.APPROACH_NOW)
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT STB Approach Now flight for schedule id {0}, fsObjectId #{1}#",
                        scheduleAssoc.Key, scheduleAssoc.Value);
                    continue;
                }
                if (id.stbOperatedFlight == STB_OPERATED_TYPE.DEPART_NOW)
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT STB Depart Now flight for schedule id {0}, fsObjectId #{1}#",
                        scheduleAssoc.Key, scheduleAssoc.Value);
                    continue;
                }

                if (id.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE)
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT Not In Service flight for schedule id {0}, fsObjectId #{1}#",
                        scheduleAssoc.Key, scheduleAssoc.Value);
                    continue;
                }
                // Reaching this test means the association points at an ordinary scheduled flight,
                // so its row must carry the same schedule id as the map key.
                if (id.scheduleId != scheduleAssoc.Key)
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT Schedule Id Mismatch for association schedule id {0}, fsObjectId #{1}#, flight schedule id {2}.", 
                        scheduleAssoc.Key, scheduleAssoc.Value, id.scheduleId);
                    continue;
                }

            }
            // Now do backwards checks, from flights to assoications
            foreach (DataRow flight in _aiDataTable.Select())
            {
                UInt32 fsObjectId;
                // The object-id column is unboxed as UInt32, so the column's stored type must be
                // exactly UInt32 for this cast to succeed.
                fsObjectId = (UInt32)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
                if (fsObjectId == UserAircraft.simObjectId.GetValueOrDefault())
                {
                    // not relevant for user aircraft
                    continue;
                }
                if (fsObjectId >= 3000000000u &&
                    fsObjectId <= 3999999999u)
                {
                    // not relevant for predicted flights
                    continue;
                }
                InternalData id = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                if (id.stbOperatedFlight == STB_OPERATED_TYPE.APPROACH_NOW)
                {
                    // not relevant for stb approach now flights
                    continue;
                }
                if (id.stbOperatedFlight == STB_OPERATED_TYPE.DEPART_NOW)
                {
                    // not relevant for stb depart now flights
                    continue;
                }
                if (id.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.NOT_IN_SERVICE)
                {
                    // not relevant for not in service flights
                    continue;
                }
                // A schedule id of 0 marks a flight with no schedule, so it is not expected in the
                // association map.
                if (id.scheduleId == 0)
                {
                    // not relevant for unscheduled flights
                    continue;
                }
                UInt32 associatedObjectId;
                // The map is keyed by schedule id. A missing key, or a key that points at a
                // different object id, is each logged once per flight.
                if (!_scheduleAssociations.TryGetValue(id.scheduleId, out associatedObjectId))
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT Association missing for ScheduleId {0}, fsObjectId #{1}#.", 
                        id.scheduleId, fsObjectId);
                    continue;
                }
                if (associatedObjectId != fsObjectId)
                {
                    TraceLogEx.Write("VerifyScheduleAssociations: SPOT FsObjectId Mismatch for schedule id {0}, fsObjectId #{1}#, associatedObjectId #{2}#.", 
                        id.scheduleId, fsObjectId, associatedObjectId);
                    continue;
                }
            }
            TraceLogEx.Write("< VerifyScheduleAssoications");
        }

        /// <summary>
        /// Rebuilds per-airport arrival and departure totals from the materialised flight rows and
        /// compares them with the counters kept on cached airports. Cached airports that no
        /// materialised flight refers to are then removed from the cache, so this check changes the
        /// cache as a side effect.
        /// </summary>
        private void CheckAirportCounts()
        {
            TraceLogEx.Write("> CheckAirportCounts");
            // first we'll loop through all the flights and work out how many arrivals and departures there should be
            // for each airport.
            Dictionary<String, AirportCount> countDictionary = new Dictionary<String, AirportCount>();

            StringBuilder filter = new StringBuilder();
            // This filter takes materialised ids from 1 to 2999999999 inclusive, so predicted and
            // terminated rows do not contribute to the expected totals.
            filter.Append(String.Format("({0} >= {1} AND {2} <= {3})",
                AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID,
                1u,
                AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID,
                2999999999u));
            DataRow[] materialisedFlights = _aiDataTable.Select(filter.ToString());
            foreach (DataRow aFlight in materialisedFlights)
            {
                String arrivalIcao = null;
                String departureIcao = null;
                // Null ICAO cells are turned into null strings, and both null and empty codes are
                // skipped below, so a flight with no known airport adds nothing.
                if (aFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] != System.DBNull.Value)
                    arrivalIcao = (String)aFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
                if (aFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] != System.DBNull.Value)
                    departureIcao = (String)aFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];

                AirportCount ac;
                // An airport that appears as both departure and arrival keeps a single dictionary
                // entry, holding both its departure and arrival tallies.
                if (!String.IsNullOrEmpty(departureIcao))
                {
                    if (countDictionary.TryGetValue(departureIcao, out ac))
                    {
                        ac.departures++;
                    }
                    else
                    {
                        ac = new AirportCount();
                        ac.departures++;
                        countDictionary.Add(departureIcao, ac);
                    }
                }

                if (!String.IsNullOrEmpty(arrivalIcao))
                {
                    if (countDictionary.TryGetValue(arrivalIcao, out ac))
                    {
                        ac.arrivals++;
                    }
                    else
                    {
                        ac = new AirportCount();
                        ac.arrivals++;
                        countDictionary.Add(arrivalIcao, ac);
                    }
                }
            }

            // at this point, the countDictionary has correct arrivals and departures for each airport
            foreach (var airportCount in countDictionary)
            {
                // The forward pass logs SPOT1 for each airport whose cached counters differ from
                // the totals counted from the rows.
                Airport owningAirport = _cacheManager.airports.Get(airportCount.Key, false);
                if (owningAirport.arrivalsCount != airportCount.Value.arrivals || (owningAirport.departuresCount != airportCount.Value.departures))
                    TraceLogEx.Write("CheckAirportCounts: SPOT1 Mismatch: Airport {0}, Flight Arrivals {1}, Airport Arrivals {2}, Flight Departures {3}, Airport Departures {4}",
                        airportCount.Key, airportCount.Value.arrivals, owningAirport.arrivalsCount, airportCount.Value.departures, owningAirport.departuresCount);
            }

            // now check backwards from airport to flights
            if (_cacheManager.airports != null)
            {
                // make a list of pruned airports, so we can delete them outside of the iteration
                // through the airports
                List<String> prunedAirports = new List<String>();

                foreach (KeyValuePair<string, Airport> airportKey in _cacheManager.airports.GetAirports())
                {
                    // Airports reporting IsSpecial are excluded from both the mismatch check and
                    // the pruning.
                    if (airportKey.Value.IsSpecial())
                        continue;
                    AirportCount tstAirportCount;
                    // A non-special cached airport with no entry in the counted totals is
                    // referenced by no materialised flight, so it is queued for removal.
                    if (!countDictionary.TryGetValue(airportKey.Key, out tstAirportCount))
                    {
                        TraceLogEx.Write("CheckAirportCount: SPOT Airport {0} is cached, but no flights are on the board.  Removing from cache", airportKey.Key);
                        prunedAirports.Add(airportKey.Key);
                        continue;
                    }

                    // This compares the same pair of totals as the SPOT1 pass, but starting from
                    // the cache side; it is logged as SPOT2.
                    if ((tstAirportCount.arrivals != airportKey.Value.arrivalsCount) || (tstAirportCount.departures != airportKey.Value.departuresCount))
                        TraceLogEx.Write("CheckAirportCounts: SPOT2 Mismatch: Airport {0}, Flight Arrivals {1}, Airport Arrivals {2}, Flight Departures {3}, Airport Departures {4}",
                            airportKey.Key, tstAirportCount.arrivals, airportKey.Value.arrivalsCount, tstAirportCount.departures, airportKey.Value.departuresCount);

                }

                // Removal goes through the CacheManager singleton's airport cache, after the
                // enumeration of GetAirports has finished.
                foreach (String stalePruned in prunedAirports)
                    CacheManager.Instance.airports.RemoveFromCache(stalePruned);
            }
            TraceLogEx.Write("< CheckAirportCounts");
        }
        #endregion


        /// <summary>
        /// Rewrites the display text of every flight row after lookup data changes. The three flags
        /// pick which groups are refreshed: aircraft type name, airline name and flight number, and
        /// translated arrival/departure state text. Each group is rebuilt from the raw simulator
        /// values kept in InternalData, not from the current cell text.
        /// </summary>
        private void UpdateTableText(Boolean updateAircraft, Boolean updateAirlines, Boolean updateStates)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("UpdateTableText: Aircraft={0}, Airlines={1}, States={2}", updateAircraft, updateAirlines, updateStates);
            DataRow[] flights = _aiDataTable.Select();
            foreach(DataRow flight in flights)
            {
                /* Assumption.. we can't bank on what is there...  we really need to look at fsAircraftName and fsATCIdentifier */

                InternalData intData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
                // The aircraft type column is re-derived from the simulator aircraft name through
                // the aircraft database override.
                if (updateAircraft)
                    flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] 
                        = _aircraftDB.OverrideName(intData.fsAircraftName);

                if (updateAirlines)
                {
                    String airlineCode = null;
                    // A callsign override keyed by the aircraft title takes precedence. When one
                    // matches, its airline code replaces ATC_AIRLINE_NAME and its logo is loaded
                    // into the logo cache; otherwise the code already in the row is used.
                    if (flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] != Convert.DBNull && _callSignOverridesDatabase.TryGetValue((String)flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE], out airlineCode))
                    {
                        UpdateAirlineLogoCache(airlineCode);
                        flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = airlineCode;
                    }
                    else
                        airlineCode = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];

                    Airline.CONFIGURATION_DATA airlineData;
                    // A known airline supplies the public name, the flight type, and the IATA code
                    // used as the flight-number prefix.
                    if (_airlineDatabase.TryGetValue(airlineCode, out airlineData))
                    {
                        flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = airlineData.publicAirlineName;
                        intData.flightType = airlineData.flightType;
                        flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = FormatFlightCode(airlineData.flightType, airlineData.iataCode, intData.fsFlightNumber);
                    }
                    else
                    {
                        // For an unknown airline, the raw code is shown as the public name,
                        // EvaluateFlightData works out the flight type from the code and aircraft
                        // name, and the configured default prefix is used for the flight number.
                        flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = airlineCode;
                        String model;
                        String manufacturer;
                        Aircraft.FLIGHT_TYPE flightType;
                        EvaluateFlightData(airlineCode, intData.fsAircraftName, null, out model, out manufacturer, out flightType);
                        flight[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = FormatFlightCode(flightType, _config.defaultFlightPrefix, intData.fsFlightNumber);
                        intData.flightType = flightType;

                    }
                }

                // State text is also rebuilt when airlines change, because the translations take
                // intData.flightType, which the airline step above may just have replaced.
                if (updateStates || updateAirlines) /* because of above, maybe*/
                {
                    Aircraft.FLIGHT_TYPE flightType = intData.flightType;
                    if (intData.normalisedArrivalState == PELRENIX.Simulator.Objects.Flights.NORMALISED_ARRIVAL_STATE.DELAYED)
                    {
                        String msgString = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
                        // A state text containing ':' is taken to end in a five-character
                        // countdown that is carried over. For example, "Delayed 00:15" keeps
                        // "00:15" and becomes the newly translated state text followed by "
                        // 00:15".
                        if (msgString.Contains(":"))
                        {
                            String countdown = msgString.Substring(msgString.Length - 5);
                            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] =
                                String.Format("{0} {1}", TranslateArrivalState(intData.normalisedArrivalState, flightType),
                                countdown);
                        }
                        else
                            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(intData.normalisedArrivalState, flightType);
                    }
                    else
                        flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(intData.normalisedArrivalState, flightType);

                    // Only the CLOSED, TAXI and DELAYED departure states keep a countdown suffix;
                    // every other state is replaced by the plain translation.
                    if (intData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.CLOSED ||
                        intData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.TAXI ||
                        intData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.DELAYED)
                    {
                        String msgString = (String)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
                        if (msgString.Contains(":"))
                        {
                            String countdown = msgString.Substring(msgString.Length - 5);
                            flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] =
                                String.Format("{0} {1}", TranslateDepartureState(intData.normalisedDepartureState, flightType),
                                countdown);
                        }
                        else flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(intData.normalisedDepartureState, flightType);
                    }
                    else
                        flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(intData.normalisedDepartureState, flightType);
                }
            }
        }

        /// <summary>
        /// Show the settings dialogue
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the dialogue with no preselected text table and no object key.
            SettingsDialogue(SettingsNotebook.TEXT_TABLES.NO_VALUE, null);
        }

        /// <summary>
        /// Runs the modal settings notebook. tableType and objectKey are passed through to the
        /// notebook, which receives the translation and database tables it can edit. After the
        /// dialogue closes, the result is applied back to the rows, views and window.
        /// </summary>
        private void SettingsDialogue(SettingsNotebook.TEXT_TABLES tableType, String objectKey)
        {
            // The current view layouts are written into the live settings before cloning, so the
            // dialogue starts from what is on screen.
            if (_upperView.listType != VIEW_CONTEXT.NO_VALUE)
                _liveSettings.CopyViewToSettings(_upperView);
            if (_lowerView.listType != VIEW_CONTEXT.NO_VALUE)
                _liveSettings.CopyViewToSettings(_lowerView);

            // The dialogue edits a clone, so the live settings stay unchanged until a commit
            // replaces them at _liveSettings = newSettings.
            StbSettings proposedSettings = _liveSettings.Clone();
            List<String> viewAiConfigNameList = new List<string>();
            // The follow-and-shadow default view name comes first in the camera list;
            // GetViewAiExCameraNames then appends further names.
            viewAiConfigNameList.Add(ViewAIConfig.GetFollowAndShadowDefaultView());
            GetViewAiExCameraNames(viewAiConfigNameList);

            SettingsNotebook sbDialog = new SettingsNotebook(proposedSettings,
                _aircraftDB, _airlineDatabase, _columnHeadingText, 
                _stateTranslations, _callSignOverridesDatabase,
                tableType, objectKey, 
                viewAiConfigNameList, true /* enabled */);

            // fit NetFramework 4.8
            Rectangle workingArea = Screen.FromControl(this).Bounds;
            // When the notebook's maximum size exceeds the screen bounds in either dimension, the
            // notebook opens maximised.
            if (sbDialog.MaximumSize.Height > workingArea.Height || sbDialog.MaximumSize.Width > workingArea.Width)
                sbDialog.WindowState = FormWindowState.Maximized;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("SettingsDialogue: ScreenSize:{0}, NotebookMax:{1}, State:{2}",
                    workingArea, sbDialog.MaximumSize, sbDialog.WindowState);

            // TopMost is switched off while the dialogue is open. On cancel it is restored from
            // the saved value; on commit, ApplyGUISettings sets it from the new settings instead.
            Boolean handleToPassed = this.TopMost;
            this.TopMost = false;
            // Simulator key mappings are cleared for the life of the dialogue and set up again by
            // MapFsKeysToTB after it closes, whichever way it closes.
            ClearFsKeyMappings(_liveSettings);

            /* Update the  Settings User Interface with the live monitor data */

            _statistics.aiCounter.ApplyValueTo(sbDialog.FSAICount);
            // The operated-aircraft figure shown is the sum of the "now" and "warp" counters.
            int totalStb = _stbNowAircraft + _stbWarpAircraft;
            sbDialog.STBOperatedAircraftControl.Text = totalStb.ToString();
            sbDialog.STBFlightCount.Text = _aiDataTable.Rows.Count.ToString();
            if (_cacheManager.airports != null)
            {
                sbDialog.AirportCount.Text = _cacheManager.airports.GetCount().ToString();
                // Hit, miss and deletion counters are read through a cast of the airport cache to
                // Cache.
                sbDialog.CacheHitCount.Text = ((Cache)_cacheManager.airports).CacheHits.ToString();
                sbDialog.CacheMissCount.Text = ((Cache)_cacheManager.airports).CacheMisses.ToString();
                sbDialog.CacheDeletionsCount.Text = ((Cache)_cacheManager.airports).CacheDeletions.ToString();
            }

            sbDialog.DuplicateFlightsControl.Text = GetDuplicateCount();

            foreach (System.Reflection.Assembly a in Thread.GetDomain().GetAssemblies())
            {
                // The client version label is taken from the assembly whose full name starts with
                // the prefix tested here. A full name such as "Name, Version=a.b.c.d, Culture=…"
                // splits on ',' into the name and " Version=a.b.c.d", and splitting the second
                // part on '=' gives "a.b.c.d", so the label reads "Name a.b.c.d".
                if (a.FullName.StartsWith("Lockheed"))
                {
                    String[] fsLevels = a.FullName.Split(','); // split into name and culture
                    String[] levelValue = fsLevels[1].Split('='); 
                    sbDialog.FSClientVersion.Text = String.Format("{0} {1}", fsLevels[0], levelValue[1]);
                }
            }
            sbDialog.FSServerVersion.Text = _fsVersion;
            sbDialog.MTBVersion.Text = VRMF.getVersion().ToString();
            // The form is filled from the proposed settings and localised before it is shown; any
            // pending restart requirement is then flagged on it.
            sbDialog.ApplySettingsToForm();
            sbDialog.ApplyNLSToForm();
            sbDialog.ResetStateVariables();
            if (_restartStb)
                sbDialog.SetFSReconnectState(SettingsNotebook.TB_ACTION_REQUIRED.RESTART_TB);

            // ShowDialog blocks until the notebook closes; every step after this line reacts to
            // what was changed in it.
            sbDialog.ShowDialog(this);

            // Edits to the lookup tables are applied to the rows even when the settings themselves
            // are not committed. Callsign override changes count as airline changes, and arrival
            // or departure translation changes count as state changes.
            if (sbDialog.AircraftDataHasChanged || sbDialog.AirlinesDataHasChanged || sbDialog.ArrivalDataHasChanged
                || sbDialog.DepartureDataHasChanged || sbDialog.CallsignOverridesHasChanged)
            {
                UpdateTableText(sbDialog.AircraftDataHasChanged,
                                sbDialog.AirlinesDataHasChanged || sbDialog.CallsignOverridesHasChanged,
                                sbDialog.ArrivalDataHasChanged || sbDialog.DepartureDataHasChanged);

            }

            // Column heading translations are applied whenever they changed, independent of the
            // commit decision.
            if (sbDialog.HeadersDataHasChagned)
                ApplyColumnHeadingTranslations();

            if (!sbDialog.ChangesCommitted)
            {
                /* If the user has been taken to make a change, but decided to cancel, the settings
                 * stored in the dialog will have the unSaved flag is on.  This view/setting has been
                 * retained.  We want to restore the previous saved setting though... so we'll toggle it.
                 */
                if ((!sbDialog.getCommittedSettings().unSavedValues) & (_liveSettings.unSavedValues))
                    _liveSettings.unSavedValues = false;
            }

            if (sbDialog.ChangesCommitted)
            {
                StbSettings newSettings = sbDialog.getCommittedSettings();

                /* See if we need to do a change of display mode */
                _liveSettings.displayMode = newSettings.displayMode;
                // Display mode and prediction period are copied into the current live object
                // before the mode-change calls below, so anything those calls read from
                // _liveSettings already has the new values.
                _liveSettings.predictionPeriod = newSettings.predictionPeriod;
                // Rows are rebuilt for a new display mode only while the simulator is flying.
                // PREDICTIONS adds predicted flights, HISTORY removes predicted ones, and SUMMARY
                // removes both terminated and predicted ones.
                if (sbDialog.displayModeChanged && _fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.SIMULATOR_FLYING)
                {
                    switch (newSettings.displayMode)
                    {
                        case StbSettings.DISPLAY_MODE.PREDICTIONS:
                            PredictFlights(null);
                            break;
                        case StbSettings.DISPLAY_MODE.HISTORY:
                            RemovePredictedFlights(true, false);
                            break;
                        case StbSettings.DISPLAY_MODE.SUMMARY:
                            RemoveTerminatedFlights();
                            RemovePredictedFlights(true, false);
                            break;
                    }
                }

                // From here the committed settings are applied: filter, culture, styling,
                // data-context controls, columns of both views, connection state, airport details
                // and the auto-airport indicator.
                _liveSettings = newSettings;
                /* now make the new settings live in the main window */
                ReapplyFilter();
                ApplyCulture();
                ApplyGUISettings();
                ConfigureDataContextCtrls();
                ConfigureColumns(_upperView);
                ConfigureColumns(_lowerView);
                SetConnectionState(_fsConnectionState);
                ShowAirportDetails();
                SetAutoAirportIndicator();
            }
            else
            {
                if (sbDialog.AircraftDataHasChanged || sbDialog.AirlinesDataHasChanged || sbDialog.ArrivalDataHasChanged || sbDialog.DepartureDataHasChanged
                    || sbDialog.CallsignOverridesHasChanged)
                {
                    UpdateTableText(sbDialog.AircraftDataHasChanged,
                        sbDialog.AirlinesDataHasChanged || sbDialog.CallsignOverridesHasChanged,
                        sbDialog.ArrivalDataHasChanged || sbDialog.DepartureDataHasChanged);

                }
                // The cancel path puts back the TopMost state and language that were current
                // before the dialogue, because the styling and culture steps of the commit path do
                // not run here.
                this.TopMost = handleToPassed;
                Language.setCulture(_liveSettings.languageCode);
            }

            // Both paths re-establish the key mappings and refresh the airport selection and
            // user-flight indicator.
            MapFsKeysToTB();
            /* the font size of the airport selection, might be different in the two views */
            UpdateUserSelectedAirport(_selectedAirportCode, true, true);
            SetUserFlightControlIndicator();

            /* user has changed settings which requries SimobjectManager to be restarted */
            if (sbDialog.restartStb)
            {
                // A restart request from the dialogue is kept in _restartStb, so the next opening
                // of the dialogue shows it again through SetFSReconnectState.
                _restartStb = true;
                SetStbRestartRequired();
            }
            sbDialog = null;
            // The dialogue reference is dropped and a full garbage collection is forced before
            // returning.
            GC.Collect();
        }

        /// <summary>
        /// Gives the small controls (buttons, indicator labels, page counter) the rbiFont, and
        /// gives the message control its own message-box font.
        /// </summary>
        private void SetSmallTextFont()
        {
            ArrivalsControl.Font = _liveSettings.rbiFont;
            DeparturesControl.Font = _liveSettings.rbiFont;
            SplitAD.Font = _liveSettings.rbiFont;
            SplitDA.Font = _liveSettings.rbiFont;
            ConnectButton.Font = _liveSettings.rbiFont;
            PreviousButton.Font = _liveSettings.rbiFont;
            NextButton.Font = _liveSettings.rbiFont;
            UserAircraftInUseLabel.Font = _liveSettings.rbiFont;
            Com1InUseLabel.Font = _liveSettings.rbiFont;
            AutoAirportSelectLabel.Font = _liveSettings.rbiFont;
            UserFlightController.Font = _liveSettings.rbiFont;
            PageCounter.Font = _liveSettings.rbiFont;
            MessageControl.Font = _liveSettings.msgBoxFont;
        }

        /// <summary>
        /// Builds two alternating row styles that share font and text colour but differ in
        /// background. Selection colours are swapped, so a selected row shows inverted colours. The
        /// same two styles are shared by both grids.
        /// </summary>
        private void SetFlightDisplayConfig()
        {
            this.BackColor = _liveSettings.boardBackColour;

            DataGridViewCellStyle row1Style = new DataGridViewCellStyle();
            row1Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row1Style.Font = _liveSettings.rowTextFont;
            row1Style.ForeColor = _liveSettings.rowTextColour;
            row1Style.BackColor = _liveSettings.row1BackColour;
            row1Style.SelectionForeColor = _liveSettings.row1BackColour;
            row1Style.SelectionBackColor = _liveSettings.rowTextColour;

            DataGridViewCellStyle row2Style = new DataGridViewCellStyle();
            row2Style.Alignment = DataGridViewContentAlignment.MiddleLeft;
            row2Style.Font = _liveSettings.rowTextFont;
            row2Style.ForeColor = _liveSettings.rowTextColour;
            row2Style.BackColor = _liveSettings.row2BackColour;
            row2Style.SelectionForeColor = _liveSettings.row2BackColour;
            row2Style.SelectionBackColor = _liveSettings.rowTextColour;

            upperGrid.RowsDefaultCellStyle = row1Style;
            upperGrid.AlternatingRowsDefaultCellStyle = row2Style;
            lowerGrid.RowsDefaultCellStyle = row1Style;
            lowerGrid.AlternatingRowsDefaultCellStyle = row2Style;
        }

        /// <summary>
        /// A single header style is shared by both grids. WrapMode is set so long column headings
        /// can wrap onto several lines.
        /// </summary>
        private void SetColumnHeaderDisplayConfig()
        {
            DataGridViewCellStyle columnHeaders = new DataGridViewCellStyle();

            columnHeaders.Font = _liveSettings.columnHeadingFont;
            columnHeaders.ForeColor = _liveSettings.columnHeadingColour;
            columnHeaders.BackColor = _liveSettings.flightHeadingBackColour;
            columnHeaders.WrapMode = DataGridViewTriState.True;

            upperGrid.ColumnHeadersDefaultCellStyle = columnHeaders;
            lowerGrid.ColumnHeadersDefaultCellStyle = columnHeaders;
        }

        /// <summary>
        /// The date and time labels use their own fonts, separate from the heading font, while the
        /// heading text, time and date share the heading colour.
        /// </summary>
        private void SetBoardHeaderDisplayConfig()
        {
            BoardTimeNow.ForeColor = _liveSettings.boardHeadingColour;
            BoardDateNow.ForeColor = _liveSettings.boardHeadingColour;

            BoardHeaderText.Font = _liveSettings.boardHeadingFont;
            BoardHeaderText.ForeColor = _liveSettings.boardHeadingColour;
            BoardTimeNow.BackColor = _liveSettings.boardBackColour;
            BoardHeaderText.BackColor = _liveSettings.boardBackColour;

            BoardDateNow.Font = _liveSettings.fsDateFont;
            BoardTimeNow.Font = _liveSettings.fsTimeFont;
        }

        /// <summary>
        /// When visual-style back colour is off, the configured colour string is converted to bytes
        /// and the first three are used as red, green and blue. Color.FromArgb with three arguments
        /// gives a fully opaque colour.
        /// </summary>
        private void SetButtonDisplayConfiguration()
        {
            PreviousButton.UseVisualStyleBackColor = _config.buttonUseVisualStyleBackColor;
            NextButton.UseVisualStyleBackColor = _config.buttonUseVisualStyleBackColor;
            if (!_config.buttonUseVisualStyleBackColor)
            {
                byte[] c = ConvertStringToBytes(_config.buttonBackColor);
                Color btnBkColor = Color.FromArgb(c[0], c[1], c[2]);
                PreviousButton.BackColor = btnBkColor;
                NextButton.BackColor = btnBkColor;
            }
        }

        /// <summary>
        /// Pushes the live settings into the main window. Settings are copied into both views
        /// first, then fonts, colours, sizes and layout are applied. It runs again after every
        /// committed settings change.
        /// </summary>
        private void ApplyGUISettings()
        {
            _liveSettings.CopySettingsToView(_upperView);
            _liveSettings.CopySettingsToView(_lowerView);
            this.TopMost = _liveSettings.alwaysOnTopValue;

            AirportSelectionControl.Font = _liveSettings.airportSelectionFont;
            splitContainer1.Panel2.BackColor = _liveSettings.controlsBackColour;

            ConfigureVerticalScroll();
            SetFlightDisplayConfig();

            SetSmallTextFont();

            SetColumnHeaderDisplayConfig();

            SetBoardHeaderDisplayConfig();
                        
            SetButtonDisplayConfiguration();
            BoardAirportLogo.Size = new Size((int)_liveSettings.airportLogoWidth, (int)_liveSettings.airportLogoHeight);

            // Row height follows the airline logo height through the grids' RowTemplate, which
            // DataGridView uses for rows it creates.
            DataGridViewRow upperRow = upperGrid.RowTemplate;
            upperRow.Height = (int)_liveSettings.airlineLogoHeight;
            DataGridViewRow lowerRow = lowerGrid.RowTemplate;
            lowerRow.Height = (int)_liveSettings.airlineLogoHeight;

            /* Setting the width to a specific value, now that it is bitmap driven */
            int airlineColumnWidth = _liveSettings.GetAirlineLogoWidthWithMargin();
            // Column 4 of both grids is set to a fixed width equal to the airline logo width plus
            // margin.
            upperGrid.Columns[4].Width = airlineColumnWidth; 
            lowerGrid.Columns[4].Width = airlineColumnWidth;

            // The transparency setting is used directly as the form's Opacity, where 1.0 is fully
            // opaque.
            this.Opacity = (Double)_liveSettings.transparency;
            SetIndicatorPosition();

            // With auto layout, the split container fills the gap between the top and bottom
            // groups, minus one group margin. For example, LayoutTop 120, LayoutBottom 700 and a
            // margin height of 10 give 700 − 120 − 10 = 570 pixels.
            if (_liveSettings.autoLayout)
            {
                int topBottom = LayoutTop();
                int bottomTop = LayoutBottom();
                int middleHeight = bottomTop - topBottom - GROUP_MARGIN.Height;
                splitContainer1.Size = new Size(splitContainer1.Size.Width, middleHeight);
            }
        }

        /// <summary>
        /// Event handler that sends the cockpit-camera activation event to the simulator with a
        /// data value of 0.
        /// </summary>
        private void ReturnToCockpitView(Object sender, EventArgs e)
        {
            TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS.ACTIVATE_COCKPIT_CAMERA, 0);
        }
    }
}
