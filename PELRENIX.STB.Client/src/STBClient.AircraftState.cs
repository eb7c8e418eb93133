/*
 * Turns state and position reports for the simulator's AI aircraft into flight rows of
 * _aiDataTable and the InternalData object kept in each row's INTERNAL_FLIGHT_DETAILS column.
 * FSAIObjectUpdated handles each report: it finds the row by object id, passes a changed state
 * through ProcessAiStateChange to InterpretChangedAircraftState, and then refreshes speed,
 * heading, altitude and distances. InterpretChangedAircraftState maps each simulator state string
 * to a normalised departure and arrival state and requests runway or gate data. It then writes
 * remarks through SetArrivalRemark and SetDepartureRemark, which stamp landed or departed times.
 * When a landed flight goes back to sleep, TurnAroundArrival ends the arrival row and either adds
 * a not-in-service departure row, waits for a final gate through _arrivalsParking, or removes the
 * row. The parking and runway callbacks fill in simulator replies for rows found by id.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Data;
using System.Timers; 
using System.Collections.Generic;
using System.Linq;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using static PELRENIX.STB.Utilities.FsTime;

using PELRENIX.Simulator;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.Simulator.Objects;


namespace PELRENIX.STB.Client
{
	public abstract partial class STBClient : System.Windows.Forms.Form
	{
		#region  Member Variables
		/// <summary>
		/// Returns true only for a "sleep" report on a flight whose arrival state is already
		/// LANDED, after TurnAroundArrival has run; every other path returns false and the row
		/// stays. With updateAll true, the switch writes runway, parking and flap changes and the
		/// remarks are rewritten. With updateAll false, only the two normalised states on
		/// internalData are stored. Calls not guarded by updateAll, such as the departure runway
		/// requests, the go-around warp and the sleep turnaround, run either way.
		/// </summary>
		public bool InterpretChangedAircraftState(uint fsObjectId, DataRow flight, string fsState, InternalData internalData, bool updateAll)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("InterpretChangedAircraftState(): fsObjectId #{0}#, fsState {1}, depState {2}, arrState {3}, evalStateOnly {4}.", fsObjectId, fsState, internalData.normalisedDepartureState, internalData.normalisedArrivalState, updateAll);

			NORMALISED_ARRIVAL_STATE newNormalisedArrivalState;
			if (internalData.delayedArrival)
				newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.ON_TIME;
			else
				newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.ON_TIME;

			// Departure defaults to DEPARTED and arrival to ON_TIME, and any case that does not
			// set a state keeps the default. So "landing", or an unrecognised state string, ends
			// with departure DEPARTED, and with updateAll this still writes a departed remark when
			// the stored departure state differs.
			NORMALISED_DEPARTURE_STATE newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.DEPARTED;

			switch (fsState) // These are the different states returned by the simulator.
			{
				case "flt plan":
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.FINAL_CALL;
					break;
				case "preflight support": // AS2004 never seems to go back to flt plan after cockpit session started so use this as a marker for flt plan
					// A flight already marked DELAYED keeps that state here instead of moving to
					// FINAL_CALL.
					if (internalData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.DELAYED)
						newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.DELAYED;
					else
						newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.FINAL_CALL;
					break;
				// Clearance through pre taxi out all show the departure as CLOSED; from push back
				// 2 onward, AI aircraft also request their departure runway.
				case "clearance":
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.CLOSED;
					break;
				case "push back 1":
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.CLOSED;
					break;
				case "push back 2":
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.CLOSED;
					if (fsObjectId != UserAircraft.simObjectId.GetValueOrDefault()) // Need the departure runway for flights with non-default departure runway, updates timetable_list; don't need for user aircraft.
						RequestFsAiDepartureRunway(fsObjectId);
					break;
				case "startup":
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.CLOSED;
					if (fsObjectId != UserAircraft.simObjectId.GetValueOrDefault()) // Need the departure runway for flights with non-default departure runway, updates timetable_list; don't need for user aircraft.
						RequestFsAiDepartureRunway(fsObjectId);
					break;
				case "pre taxi out":
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.CLOSED;
					if (fsObjectId != UserAircraft.simObjectId.GetValueOrDefault()) // Need the departure runway for flights with non-default departure runway, updates timetable_list; don't need for user aircraft.
						RequestFsAiDepartureRunway(fsObjectId);
					break;
				case "taxi out":
					if (fsObjectId != UserAircraft.simObjectId.GetValueOrDefault()) // Need the departure runway for flights with non-default departure runway, updates timetable_list; don't need for user aircraft.
						RequestFsAiDepartureRunway(fsObjectId);
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.TAXI;
					// Leaving the gate clears the departure parking column. When departure flaps
					// are enabled, an AI aircraft gets a flaps position computed from its aircraft
					// name and the default handle setting, and departureFlapsDeployed records this
					// so the enroute case knows to reset them.
					if (updateAll)
					{
						flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = System.DBNull.Value;
						if (_liveSettings.isDepartureFlapsEnabled && fsObjectId != UserAircraft.simObjectId.GetValueOrDefault())
						{
							uint flapsPosition = _aircraftDB.CalculateFlapsPosition(internalData.fsAircraftName, _liveSettings.defaultFlapsHandle);
							SetFsAiFlaps(fsObjectId, flapsPosition);
							internalData.departureFlapsDeployed = true;
						}
					}
					break;
				case "takeoff 1":
					if (fsObjectId != UserAircraft.simObjectId.GetValueOrDefault()) // Need the departure runway for flights with non-default departure runway, updates timetable_list; don't need for user aircraft.
						RequestFsAiDepartureRunway(fsObjectId);
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.ON_RUNWAY;
					break;
				case "takeoff 2":
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.DEPARTED;
					if (updateAll)
						internalData.departedAtTimeA = (ulong)_simTime.absoluteTime;
					break;
				case "enroute":
				case "pattern":
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.DEPARTED;
					if (updateAll)
					{
						// Once airborne, the departure runway is released from both the row and
						// internalData; flaps are set back to position 1 only if the taxi out case
						// deployed them.
						flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = System.DBNull.Value;
						internalData.departureRunway = null;
						if (_liveSettings.isDepartureFlapsEnabled && internalData.departureFlapsDeployed)
							SetFsAiFlaps(fsObjectId, 1);
					}
					break;
				case "landing":
					newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.LANDING;
					// The arrival runway is requested only for AI aircraft and only when updateAll
					// is set.
					if ((fsObjectId != UserAircraft.simObjectId.GetValueOrDefault() && updateAll))
					{
						if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("InterpretChangedAircraftState: AI #{0}# is landing, requesting arrival runway.", fsObjectId);
						RequestFsAiArrivalRunway(fsObjectId);
					}
					break;
				case "go around":
					if (_liveSettings.enforceApproachSeparation && internalData.delayedArrival && (fsObjectId != UserAircraft.simObjectId.GetValueOrDefault())) // Enforced separation already performed, will not achieve here.
					{
						// delayedArrival is set by an earlier go-around further down this case.
						// With separation enforcement on, a second go-around of an AI flight
						// therefore sends it to parking, and the case then carries on and still
						// resets the arrival fields.
						WarpToParking(flight, fsObjectId, WARP_TO_PARKING_REASON.TOO_MANY_GO_AROUNDS);
					}
					newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.ON_TIME;
					if (updateAll)
					{
						// The delayedArrival flag set here is what the check above reads on the
						// next go-around; clearing the runway and separation flag lets
						// FSAIObjectUpdated run EnforceAiApproachSeparation again on the next
						// approach.
						internalData.delayedArrival = true;
						flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = System.DBNull.Value;
						internalData.arrivalRunway = null;
						internalData.mimimumSeparationChecked = false;  // Reset so that can need to be separated again should it come for another landing.
					}
					break;
				case "rollout": // rollout actually happens before landing, nevertheless remarks will only ever display landed.
					newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.LANDED;
					break;
				case "taxi in":
					newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.LANDED;
					if (updateAll)
					{
						// Taxi in clears the arrival runway and asks for the gate with false as
						// the final-destination flag that TurnAroundArrival sets to true.
						flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = System.DBNull.Value;
						internalData.arrivalRunway = null;
						if (fsObjectId != UserAircraft.simObjectId.GetValueOrDefault()) // Need the gate for all flights except user aircraft.
							RequestFsAiArrivalGate(fsObjectId, false);
					}
					break;
				case "shutdown":
					newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.LANDED;
					if (updateAll)
					{
						flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = System.DBNull.Value;
						if (fsObjectId != UserAircraft.simObjectId.GetValueOrDefault()) // Need the gate for all flights except user aircraft.
							RequestFsAiArrivalGate(fsObjectId, false);
					}
					break;
				case "postflight support":
					newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.LANDED;
					if (updateAll)
					{
						flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = System.DBNull.Value;
						internalData.arrivalRunway = null;
						internalData.postFlightTimeA = _simTime.absoluteTime;
					}
					break;
				case "sleep":
					if (internalData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.LANDED)) // AI only returned to sleep after post-flight processing delay.
					{

						// Returning here skips the remark and fsState updates at the end of the
						// method; the true result tells the caller to stop using the row.
						TurnAroundArrival(fsObjectId, flight, ref internalData);
						return true; // Delete the aiDataTable entry.
					}
					else
					{
						newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.ON_TIME;
						// (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME must hold an Int64, because a DBNull or other type throws on
						// this cast.
						Int64 departureTime = (Int64)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
						// A sleep report for a flight that has not landed is treated as a
						// departure still waiting, so its state is worked out from the scheduled
						// departure time; a DELAYED result also stamps delayedTimeA with the
						// current time.
						newNormalisedDepartureState = InterpretSleepingDeparture(fsObjectId, internalData, departureTime);
						if (newNormalisedDepartureState == NORMALISED_DEPARTURE_STATE.DELAYED)
							internalData.delayedTimeA = _simTime.absoluteTime;
					}
					break;
				case "arrival sleep":
					// Only the arrival becomes NOT_IN_SERVICE; the departure keeps the DEPARTED
					// default.
					newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.NOT_IN_SERVICE;
					if (updateAll)
						flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = System.DBNull.Value;
					break;
				case "departure sleep":
					// Both states go back to the start of the cycle: arrival ON_TIME and departure
					// SCHEDULED.
					newNormalisedArrivalState = NORMALISED_ARRIVAL_STATE.ON_TIME;
					newNormalisedDepartureState = NORMALISED_DEPARTURE_STATE.SCHEDULED;
					break;
				case "slew": // Special state given to any AI in slew mode, do not update normalised states!!
					newNormalisedArrivalState = internalData.normalisedArrivalState;
					newNormalisedDepartureState = internalData.normalisedDepartureState;
					if (TraceLogEx.traceSwitch.TraceVerbose) 
						TraceLogEx.Write("AI #{0}# is in slew mode, no change to normalised states.", fsObjectId);
					break;
				default:
					if (TraceLogEx.traceSwitch.TraceVerbose) 
						TraceLogEx.Write("InterpretChangedAircraftState SPOT: Did not handle update {0} for object #{1}#.", fsState, fsObjectId);
					break;
			}

			// Remarks are rewritten only when a state actually changes, and the remark setters
			// store the new state on internalData themselves. fsState is written last, so
			// throughout the switch internalData.fsState still holds the previous state.
			if (updateAll)
			{
				if (newNormalisedArrivalState != internalData.normalisedArrivalState)
					SetArrivalRemark(flight, internalData, newNormalisedArrivalState);

				if (newNormalisedDepartureState != internalData.normalisedDepartureState)
					SetDepartureRemark(flight, internalData, newNormalisedDepartureState);

				internalData.fsState = fsState;
				flight[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = TranslateFSState(fsState); // Real aircraft status reported from simulator
			}
			else
			{
				// States are recorded without writing remarks or fsState, so a later call with
				// updateAll compares its result against these values and may skip the remark.
				internalData.normalisedArrivalState = newNormalisedArrivalState;
				internalData.normalisedDepartureState = newNormalisedDepartureState;
			}

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("InterpretChangedAircraftState fsObjectId #{0}#, DepState Now {1}, ArrState Now {2}", fsObjectId, internalData.normalisedDepartureState, internalData.normalisedArrivalState);

			return false; // Don't delete the aiDataTable entry
		}

		/// <summary>
		/// The checks run in priority order: delayed, then final call, boarding, pre-boarding, and
		/// SCHEDULED when none match. A delayed flight is therefore never reported as boarding,
		/// even inside its boarding window.
		/// </summary>
		private NORMALISED_DEPARTURE_STATE InterpretSleepingDeparture(uint fsObjectId, InternalData intData, Int64 departureTime)
		{
			if (IsDelayed(fsObjectId, departureTime, intData.fsState))	// Flight is delayed
					return NORMALISED_DEPARTURE_STATE.DELAYED;
				else if (isFinalCall(departureTime, intData))
					return NORMALISED_DEPARTURE_STATE.FINAL_CALL;
				else if (IsBoarding(intData.preBoardStartTimeA))
					return NORMALISED_DEPARTURE_STATE.BOARDING;
				else if (IsPreboarding(intData.preBoardStartTimeA)) // Pre-boarding when the simulator starts is unlikely.
					return NORMALISED_DEPARTURE_STATE.PRE_BOARDING;
				else
					return NORMALISED_DEPARTURE_STATE.SCHEDULED;
		}

		/// <summary>
		/// LANDED goes through SetLandedRemark so that the remark carries a landing time; other
		/// states get the plain translated text for the flight type.
		/// </summary>
		private void SetArrivalRemark(DataRow flight, InternalData internalData, NORMALISED_ARRIVAL_STATE normalisedState)
		{
			if (normalisedState.Equals(NORMALISED_ARRIVAL_STATE.LANDED))
				SetLandedRemark(flight, internalData);
			else
			{
				String newRemarks = TranslateArrivalState(normalisedState, internalData.flightType);
				flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = newRemarks;
				internalData.normalisedArrivalState = normalisedState;
			}
		}

		private void SetLandedRemark(DataRow flight, InternalData internalData)
		{
			String newRemarks = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.LANDED, internalData.flightType);
			// NO_VALUE means no earlier arrival state was seen for this flight, so the landing
			// time is invented. Next(600) gives 0 to 599, and adding 120 gives 120 to 719 seconds;
			// for example, a draw of 300 puts landedAtTimeA 420 seconds before now.
			if (internalData.normalisedArrivalState.Equals(NORMALISED_ARRIVAL_STATE.NO_VALUE))
			{ // We missed the landing, create plausible flight.
				int maximumLatency = RandomNumbers.generator.Next(600) + 120; // From 2 minutes to 12 minutes latency
				internalData.landedAtTimeA = (ulong)(_simTime.absoluteTime - maximumLatency);
				newRemarks = MakeLandedAtRemark((ulong)_simTime.absoluteTime, internalData);
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
					UInt32 aiObjectId = (UInt32)(UInt32)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
					TraceLogEx.Write("SetLandedRemark: Created synthetic remark {0} for AI #{1}#", newRemarks, aiObjectId);
				}
			}
			else
			{ // We saw this flight in any arrival state, we'll call it the arrival time and put the remark in.
				internalData.landedAtTimeA = (ulong)_simTime.absoluteTime;
				newRemarks = MakeLandedAtRemark((ulong)_simTime.absoluteTime, internalData);
				flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = newRemarks;
				if (TraceLogEx.traceSwitch.TraceVerbose)
				{
					UInt32 aiObjectId = (UInt32)(UInt32)flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID];
					TraceLogEx.Write("SetLandedRemark: Created event witnessed remark {0} for AI #{1}#.", newRemarks, aiObjectId);
				}
			}
			// Both branches end with the remark written and the arrival state set to LANDED, which
			// is what the sleep case of InterpretChangedAircraftState checks before turning the
			// aircraft around.
			flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = newRemarks;
			internalData.normalisedArrivalState = NORMALISED_ARRIVAL_STATE.LANDED;
		}

		private void SetDepartureRemark(DataRow flight, InternalData internalData, NORMALISED_DEPARTURE_STATE normalisedState)
		{
			// DEPARTED goes through SetDepartedRemark to attach a departure time; other states get
			// plain translated text.
			if (normalisedState.Equals(NORMALISED_DEPARTURE_STATE.DEPARTED))
				SetDepartedRemark(flight, internalData);
			else
			{
				String newRemarks = TranslateDepartureState(normalisedState, internalData.flightType);
				flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = newRemarks;
				internalData.normalisedDepartureState = normalisedState;
			}
		}

		private void SetDepartedRemark(DataRow flight, InternalData internalData)
		{
			String newRemarks = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.DEPARTED, internalData.flightType);
			// With no previous departure state the actual departure was missed, so a time is drawn
			// between the scheduled departure and now, at most 900 seconds after schedule.
			if (internalData.normalisedDepartureState.Equals(NORMALISED_DEPARTURE_STATE.NO_VALUE))
			{
				Int64 departureTime = (Int64)flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME];
				// Int64.MaxValue in (int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME marks a flight with no expected departure time; such
				// a flight keeps the plain departed remark with no time.
				if (!departureTime.Equals(Int64.MaxValue))  // Don't do anything if expected departure is void (e.g. a UT2 flight plan)
				{
					Int64 maximumLatency = 900; // 15 minutes maximum latency of missed departure.
					// Example: scheduled at 1000 and now 1300 caps the latency at 300, so it is 0
					// to 299 and departedAtTimeA falls between 1000 and 1299; scheduled at 1000
					// and now 5000 keeps the cap at 900.
					if (_simTime.absoluteTime - departureTime < maximumLatency)
						maximumLatency = _simTime.absoluteTime - departureTime;

					// A gap of 2 seconds or less, including a scheduled time still in the future
					// (negative gap), keeps the plain remark without a time.
					if (maximumLatency > 2)  // Only need the departure remark if it is longer than 2 second ago...  Otherwise we arrive after warping and left before updating.
					{
						// Next treats the cap as an exclusive upper bound and needs a positive
						// value; the check above guarantees at least 3, and the cap of 900 makes
						// the int cast safe.
						int latency = RandomNumbers.generator.Next((int)maximumLatency);  // Maximum latency is 15 minutes.
						internalData.departedAtTimeA = (ulong)departureTime + (ulong)latency;
						newRemarks = MakeDepartedAtRemark((ulong)_simTime.absoluteTime, internalData);
					}
					else
					{
						if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("SetDepartedRemark: SPOT Insufficent period between flight departure and now to set remark with a time.  Period is {0}s", maximumLatency);
					}
				}
			}
			else
			{
				// When a previous departure state was seen, the departure counts as witnessed and
				// is stamped with the current simulator time.
				internalData.departedAtTimeA = (ulong)_simTime.absoluteTime;
				newRemarks = MakeDepartedAtRemark((ulong)_simTime.absoluteTime, internalData);
			}

			flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = newRemarks;
			internalData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.DEPARTED;
		}

		private string MakeDepartedAtRemark(ulong currentTimeAbs, InternalData internalData)
		{
			StbDateTimeAdapter departedAtDT = new StbDateTimeAdapter(internalData.departedAtTimeA, internalData.scheduleTimeZone);
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> MakeDepartedAtRemark() departedAtDT {0}, currentTimeAbs {1}, internalData {2}", departedAtDT, currentTimeAbs, internalData);
			// The remark is the translated departed text followed by departedAtTimeA formatted in
			// the schedule's time zone relative to the current time, with no rounding.
			String remarkTranslation = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.DEPARTED, internalData.flightType);
			String newRemarks = String.Format("{0} {1}", remarkTranslation, departedAtDT.FormatForFlightList(currentTimeAbs, internalData.scheduleTimeZone, RoundingMethod.None));
			return newRemarks;
		}

		private string MakeLandedAtRemark(ulong currentTimeAbs, InternalData internalData)
		{
			StbDateTimeAdapter landedAtDT = new StbDateTimeAdapter(internalData.landedAtTimeA, internalData.scheduleTimeZone);
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> MakeLandedAtRemark() landedAtDT {0}, internalData {1}", landedAtDT, internalData);
			// Same layout as the departed remark, using landedAtTimeA and the translated landed
			// text.
			String remarkTranslation = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.LANDED, internalData.flightType);
			String newRemarks = String.Format("{0} {1}", remarkTranslation, landedAtDT.FormatForFlightList(currentTimeAbs, internalData.scheduleTimeZone, RoundingMethod.None));
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("< MakeLandedAtRemark() {0}", newRemarks);
			return newRemarks;
		}

		/// <summary>
		/// Handles an aircraft that has landed and gone back to sleep. After dropping any listen
		/// session and the airport count, it follows one of three outcomes. A nonzero
		/// stbOperatedFlight builds a new not-in-service departure row. Otherwise the arrival row
		/// is ended and parked in _arrivalsParking to await its final gate, or the row is removed
		/// outright.
		/// </summary>
		private void TurnAroundArrival(uint fsObjectId, DataRow flight, ref InternalData internalData)
		{
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("> TurnAroundArrival: FsObjectId:#{0}#, schedule:{1}, nextId:{2}", fsObjectId, internalData.scheduleType, internalData.nextUT2DbId);

			if (internalData.scheduleType == SCHEDULE_TYPE.UT2)
			{
				string origin = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
				string uikType = (string)flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
				ExternalSharing.PlaneInfo pi = new ExternalSharing.PlaneInfo();

				if (internalData.ut2ScheduleType == PELRENIX.Simulator.Objects.Flights.UT2_SCHEDULE_TYPE.WEEKLY)
					pi.IsWeekly = true;
				else
					pi.IsWeekly = false;

				pi.DBFlightID = internalData.nextUT2DbId;
				pi.DBPath = internalData.ut2Database;
				pi.AircraftTypeName = uikType;
				pi.PublicCarrierName = origin;
			}

			if ((fsObjectId == _listenObjectID)) // If we're listening to this aircraft
			{
				ResetListenAI(true, Language.GetNLSText(Language.STRING_KEYS.SOR_DEL_LISTENED_A_C));// Passing true will reset the Cockpit Session
			}

			DecreaseAirportCounts(flight); // Remove this flight from the airport count (so that the next departing flight is not held).

			// A replacement row is built by hand. The old row is ended with a reset remark before
			// AddFlight adds the new row under the same fsObjectId. The new row copies aircraft
			// and airline columns, and the arrival airport and arrival parking become its
			// departure airport and departure parking.
			if ((int)internalData.stbOperatedFlight != 0) // Don't turn STB operated arrivals into departures.
			{
				SetFlightEndData(flight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.NOT_IN_SERVICE, Language.STRING_KEYS.SOR_REMARK_RESET_C);
				internalData.replacedBy = fsObjectId;
				DataRow newFlight = _aiDataTable.NewRow();
				InternalData newInternalData = new InternalData();
				
				newFlight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId;
				newFlight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = newInternalData;
				newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = flight[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO] = flight[(int)AI_DATA_TABLE_COLUMNS.AIRLINE_LOGO];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE] = flight[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = flight[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = flight[(int)AI_DATA_TABLE_COLUMNS.ATC_ID];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = flight[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.HEADING] = flight[(int)AI_DATA_TABLE_COLUMNS.HEADING];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = flight[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = flight[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME];
				String departureAirport = (String)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
				newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = departureAirport;
				Airport depAirport = _cacheManager.airports.Get(departureAirport, false);
				if (_liveSettings.foldToUpperCase)
					newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = depAirport.description.ToUpper();
				else
					newFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = depAirport.description;

				// Only these InternalData fields carry over to the new flight; every other field
				// on the new object keeps its initial value.
				newInternalData.coordinates = internalData.coordinates;
				newInternalData.flightType = internalData.flightType;
				newInternalData.fsAircraftName = internalData.fsAircraftName;
				newInternalData.scheduleType = internalData.scheduleType;
				newInternalData.stbOperatedFlight = internalData.stbOperatedFlight;
				newInternalData.ut2Database = internalData.ut2Database;

				// SetNotInService sets the new departure's state before AddFlight puts the row
				// into the table.
				SetNotInService(newFlight, newInternalData);
				AddFlight(fsObjectId, newFlight, false);
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("< TurnAroundArrival: STB operated arrival #{0}# terminates here.  Set onward departure to Not in Service.", fsObjectId);
			}
			else
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("TurnAroundArrival: Simulator Operated arrival converted into departure.  Requested new arrival aircraft data for id: #{0}#.", fsObjectId);
				// The simulator is asked for this object's next schedule, so the aircraft
				// continues under its simulator schedule.
				RequestFsAiNextSchedule(fsObjectId);
				// In summary display mode, or for OTHER schedules, no final gate is needed and the
				// row is removed at once. Otherwise the final gate is requested and the ended
				// arrival row is kept until the reply arrives.
				if ((_liveSettings.displayMode != StbSettings.DISPLAY_MODE.SUMMARY) && !(internalData.scheduleType == SCHEDULE_TYPE.OTHER))
				{
					internalData.replacedBy = fsObjectId;
					RequestFsAiArrivalGate(fsObjectId, true); // true == Final destination
					// Now put this object on the arrivals wait list - at the end of the arrival state operations the new departure schedule line will be updated with an arrival gate, and completed entirely.
					uint dataId = SetFlightEndData(flight, FLIGHT_CONTEXT.ARRIVALS, NORMALISED_ARRIVAL_STATE.NOT_IN_SERVICE, Language.STRING_KEYS.SOR_REMARK_RESET_C);
					// _arrivalsParking maps the aircraft id to the id returned by
					// SetFlightEndData, which FsArrivalParkingFinal uses to find the ended row
					// when the final-gate reply comes in.
					_arrivalsParking.Add(fsObjectId, dataId); // Post flight context - row isn't IAS data.  
					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("< TurnAroundArrival: not summary mode");
				}
				else
				{
					RemoveFlight(fsObjectId, flight, internalData);	// Delete the object once postflight timeout occurs...
					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("< TurnAroundArrival: summary mode");
				}
			}
		}

		/// <summary>
		/// Handles one report for an AI object, and the order of steps matters. A changed state is
		/// processed before any position column is written, and if that processing deletes the row
		/// the method stops before touching it.
		/// </summary>
		protected void FSAIObjectUpdated(uint fsObjectId, PELRENIX.Simulator.Objects.Aircraft.AI_EVENT_DATA_GROUP data)
		{
			DataRow flight = _aiDataTable.Rows.Find(fsObjectId);
			if (flight == null)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("FSAIObjectUpdated SPOT: Missing object #{0}# updated by the simulator", fsObjectId);
				return;
			}

			InternalData internalData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];

			// Forcing the state to "slew" makes InterpretChangedAircraftState keep both normalised
			// states while the aircraft is being moved by hand.
			if (internalData.slewActive) // is this aircraft being slewed?
				data.fsState = "slew";

			// Remote flights majority initially move from the "sleep" state
			if (internalData.scheduleType != SCHEDULE_TYPE.BGL && internalData.fsState == "sleep")
			{
				// A non-BGL aircraft still reporting sleep returns before any column is updated.
				// The first report with another state requests its state data and then continues
				// into the normal state-change handling below.
				if (data.fsState == "sleep")
				{ // First contact - not woken by events
					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("FsAiObjectUpdated: AI #{0}# transitioned from sleep to sleep.  Speed:{1}, Lat:{2}, Long:{3}", fsObjectId,
																																		 data.speed,
																																		 data.latitude,
																																		 data.longitude);
					return;
				}
				if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("FSAIObjectUpdated: non-BGL Aircraft #{0}# has woken up (changed from sleep to {1}).  Requesting flightData plan data.", fsObjectId, data.fsState);
                RequestFsAiStateDataForExternal(fsObjectId);
            }

			// Call routine to update database and iasRecArray
			if (internalData.fsState != data.fsState)
			{
				// ProcessAiStateChange still sees the old state in internalData.fsState, which is
				// how it detects a wake-up from sleep.
				bool deleteAIDataTableEntry = ProcessAiStateChange(fsObjectId, internalData, flight, data.fsState);
				if (deleteAIDataTableEntry) return;	// AI object deleted, no need to continue the process
			}

			// Update latest aircraft status
			flight[(int)AI_DATA_TABLE_COLUMNS.SPEED] = data.speed;
			flight[(int)AI_DATA_TABLE_COLUMNS.HEADING] = data.heading;
			flight[(int)AI_DATA_TABLE_COLUMNS.ALTITUDE] = data.altitude;
			flight[(int)AI_DATA_TABLE_COLUMNS.COM1_FREQUENCY] = data.com1Frequency;

			double distanceFromUserAircraft;
			// Distance to the user aircraft is shown only above 100 above ground;
			// CalculateDistance returns -1 when either aircraft can't be found. Rounding uses
			// distancePrecision digits, away from zero, so 12.25 at precision 1 becomes 12.3.
			if (data.altitudeAboveGround > 100)
			{
				distanceFromUserAircraft = _userAircraft.CalculateDistance(data.latitude, data.longitude, data.altitude);
				if (distanceFromUserAircraft == -1) // Indicates we couldn't find one of the two aircraft.
					flight[(int)AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE] = System.DBNull.Value;
				else
					flight[(int)AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE] = Math.Round(distanceFromUserAircraft, (int)_liveSettings.distancePrecision, MidpointRounding.AwayFromZero);
			}
			else
				flight[(int)AI_DATA_TABLE_COLUMNS.USER_AI_DISTANCE] = System.DBNull.Value;


			// Coordinates are stored before the OTHER check, so virtual aircraft also keep a
			// current position.
			internalData.coordinates.latitude = data.latitude;
			internalData.coordinates.longitude = data.longitude;

			if (internalData.scheduleType == SCHEDULE_TYPE.OTHER)
				return; // plane checkers are virtual aircraft and dont need distance or intersection updates

			//Update arrival data
			String airportThreeLetterCode = (string)flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
			Airport departureAirport = _cacheManager.airports.Get(airportThreeLetterCode, true);
			// The distance to the airport looked up by ARRIVAL_AIRPORT_ICAO is calculated by that
			// airport object from the current position.
			double arrivalDistance = departureAirport.CalculateArrivalDistance(internalData, data.latitude, data.longitude);

			flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DISTANCE] = Math.Round(arrivalDistance, (int)_liveSettings.distancePrecision, MidpointRounding.AwayFromZero);
			if (_liveSettings.enforceApproachSeparation && arrivalDistance < _liveSettings.warpDecisionPoint && ! internalData.mimimumSeparationChecked)  // Make sure we only do this once.
			{
				// mimimumSeparationChecked stays true until a go-around clears it, so separation
				// is enforced once per approach inside warpDecisionPoint.
				EnforceAiApproachSeparation(fsObjectId, data);
				internalData.mimimumSeparationChecked = true;
			}
	 
			//Update departure data
			String destinationAirport = (String)flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			Airport airportObj = _cacheManager.airports.Get(destinationAirport, true);
			double departureDistance = airportObj.CalculateDepartureDistance(internalData, data.latitude, data.longitude);
			// A departure distance of exactly 0.0 is not written, so the column keeps its previous
			// value.
			if (departureDistance != 0.0)	
				flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DISTANCE] = Math.Round(departureDistance, (int)_liveSettings.distancePrecision, MidpointRounding.AwayFromZero);
		}

		//true returned indicates that the passed DataRow has been deleted; false indicates the row stays in the table.
		private bool ProcessAiStateChange(uint fsObjectId, InternalData internalData, DataRow flight, string newState)
		{
			// Called before internalData.fsState is updated, so the sleep checks below test the
			// state the aircraft is leaving.
			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("ProcessAiStateChange: Object #{0}# Changed from state {1} to {2}", fsObjectId, internalData.fsState, newState);

			if (internalData.fsState.Equals("sleep")) //First time for an object that doesn't go to sleep.
			{
                RequestFsAiFlightNumber(fsObjectId);
			}

			// Remove flight plan from the repository when aircraft wakes up.
			if (internalData.flightPlanLoaded && internalData.fsState == "sleep")
			{
				// When an aircraft with a loaded flight plan leaves sleep, its local plan file is
				// deleted. APPROACH_NOW flights use the file numbered by scheduleDuplicateOf
				// instead of their own object id, and nothing is deleted when the simulator is
				// remote.
				UInt32 aspFileNo;
				if (internalData.stbOperatedFlight == STB_OPERATED_TYPE.APPROACH_NOW)
					aspFileNo = internalData.scheduleDuplicateOf;
				else
					aspFileNo = fsObjectId;
				if (!_fsIsRemote)
				{
					string aspFilePath = FlightPlanner.FormatFlightPlanPath(aspFileNo);
					if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ProcessAiStateChange: Deleteing local flight plan {0}", aspFilePath);
					// File.Delete does not throw when the file is already gone.
					File.Delete(aspFilePath);
				}
			}

			// Update switch structures.
			bool deleteAIDataTableEntry = InterpretChangedAircraftState(fsObjectId, flight, newState, internalData, true);

			return deleteAIDataTableEntry;
		}

		/// <summary>
		/// Reply to an arrival gate request: the normalised gate text goes on the row and is
		/// resolved to a Parking object of the arrival airport for internalData.
		/// </summary>
		protected void FSArrivalParking(uint aiObjectID, string parkingSpot)
		{
			DataRow flight = _aiDataTable.Rows.Find(aiObjectID);
			if (flight == null)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("FSArrivalParking SPOT: Received gate data {0} for missing flight #{1}#.", parkingSpot, aiObjectID);
				return;
			}

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("FSArrivalParking: Flight #{0}# has arrival gate value {1}", aiObjectID, parkingSpot);
			
			String newParkingSpot =	NormalizeParkingData(parkingSpot);
			flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = newParkingSpot;
			InternalData internalData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
			internalData.arrivalRunway = null; // Clear the arrival runway if we have the parking gate as the request is made after receivage of the runway.
			internalData.arrivalParking = GetArrivalParkingObject(flight, newParkingSpot);
		}

		/// <summary>
		/// Reply to the final-gate request made by TurnAroundArrival. The aircraft id is looked up
		/// in _arrivalsParking to reach the ended arrival row; without an entry the user sees an
		/// error dialogue and nothing changes.
		/// </summary>
		protected void FsArrivalParkingFinal(uint aiObjectId, string parkingSpot)
		{
			if (!_arrivalsParking.ContainsKey(aiObjectId))
			{
				String message = string.Format("Could not locate terminated flight for aircraft {0}.  The final parking position will not be updated.", aiObjectId);
				Language.Dialogue(message, Language.MsgSeverity.Error, this);
			}
			else
			{
				UInt32 dataId = _arrivalsParking[aiObjectId];
				// The entry is removed before the row lookup, so it is used up even when the row
				// can no longer be found.
				_arrivalsParking.Remove(aiObjectId);
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("FsArrivalParkingFinal: Remove departure #{0}# terminated id {1} from arrivalsParking list, size {2}", aiObjectId, dataId, _arrivalsParking.Count);
				DataRow flight = _aiDataTable.Rows.Find(dataId);
				if (flight == null)
				{
					if (TraceLogEx.traceSwitch.TraceVerbose)
						TraceLogEx.Write("FsArrivalParkingFinal SPOT: Received gate data {0} for missing flight #{1}#.", parkingSpot, aiObjectId);
					return;
				}
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("FSArrivalParkingFinal: Flight #{0}# has arrival gate value {1}.", aiObjectId, parkingSpot);
				String newParkingSpot = NormalizeParkingData(parkingSpot);
				flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_PARKING] = newParkingSpot;
			}
		}

		/// <summary>
		/// Departure gate replies only store the normalised text; unlike arrivals, no Parking
		/// object is resolved.
		/// </summary>
		protected void FSDepartureParking(uint aiObjectID, string parkingSpot)
		{
			DataRow flight = _aiDataTable.Rows.Find(aiObjectID);
			if (flight == null)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("FSDepartureParking SPOT: Received gate data {0} for missing flight #{1}#", parkingSpot, aiObjectID);
				return;
			}

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("FSDepartureParking: Flight #{0}# has departure gate value {1}", aiObjectID, parkingSpot);
			String newParkingSpot = NormalizeParkingData(parkingSpot);
			flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_PARKING] = newParkingSpot;
		}

		/// <summary>
		/// Resolves a gate name against the row's departure airport in the cache;
		/// GetArrivalParkingObject does the same for the arrival airport.
		/// </summary>
		private Parking GetDepartureParkingObject(DataRow theFlight, string parkingName)
		{
			String departureAirport = (String)theFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO];
			Airport airport = _cacheManager.airports.Get(departureAirport, false);
			Parking p = airport.GetParking(parkingName);
			return p;
		}

		private Parking GetArrivalParkingObject(DataRow theFlight, string parkingName)
		{
			String destinationAirport = (String)theFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO];
			Airport airport = _cacheManager.airports.Get(destinationAirport, false);
			Parking p = airport.GetParking(parkingName);
			return p;
		}

		/// <summary>
		/// The runway string is stored as received, without normalising, and also resolved into a
		/// runway object for internalData.
		/// </summary>
		protected void FSArrivalRunway(uint aiObjectID, string runway)
		{
			DataRow flight = _aiDataTable.Rows.Find(aiObjectID);
			if (flight == null)
			{
				if (TraceLogEx.traceSwitch.TraceVerbose)
					TraceLogEx.Write("FSArrivalRunway SPOT: Received runway data {0} for missing flight {1}", runway, aiObjectID);
				return;
			}

			if (TraceLogEx.traceSwitch.TraceVerbose)
				TraceLogEx.Write("FSArrivalRunway: Flight {0} has arrival runway value {1}", aiObjectID, runway);
			flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = runway;
			InternalData internalData = (InternalData)flight[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS];
			internalData.arrivalRunway = GetArrivalRunwayObject(flight, runway);
		}
		#endregion
	}
}
