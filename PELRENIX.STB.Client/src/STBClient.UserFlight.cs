/*
 * Manages the user's own flight and the rows that stand for simulator aircraft in the flight table
 * `_aiDataTable`, which is keyed by simulator object id. The user flight takes settings overrides,
 * has its schedule times recomputed into its table row, and has its raw simulator flags reduced to
 * simple flags. Each state change it reports can assign a gate or runway, toggle the jetway or
 * move the flight to boarding. Airport changes keep per-airport movement counts balanced. New
 * simulator objects get a fully populated row built from a normalised callsign, airline data and
 * either BGL or default schedule times. `_userStateGroup` and `_userAircraft` are shared:
 * `FsUserStateUpdate` and `FsUserScheduleUpdate` update them before calling
 * `EvaluateUserAircraftState`, which reads them.
 */
using System;
using System.ServiceModel;
using System.Data;
using System.Windows.Forms;

using System.Media;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;

using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Flights;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Airline;
using CONFIGURATION_DATA = PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA;

namespace PELRENIX.STB.Client
{
    /// <summary>
    /// This class constains all the framework to do SPOT Team sharing with an FS independent client.
    /// </summary>
    public abstract partial class STBClient : Form
    {
        /// <summary>
        /// Forcefully sets the user aircraft/flight to use an airport the user specifies
        /// on the STBGui as opposed to using the randomised table for this.
        /// </summary>
        /// <param name="aircraftData"></param>
        private void ApplyUserOverrides(ref UserAircraft.DESCRIPTION aircraftData)
        {
            // Each of the three overrides has its own try block, so a NullReferenceException while
            // reading one setting is only logged. The remaining overrides are still applied.
            try
            {
                uint airportsType = Properties.Settings.Default.User_AirportsType;
                // Enum.ToObject does not check the stored number, so any value other than
                // USER_SPECIFIED keeps the airports already in aircraftData. When it matches, both
                // airports are copied exactly as stored, with no check for empty text, unlike the
                // flight number and callsign below.
                if (((UserAircraft.AIRPORTS_TYPE)Enum.ToObject(typeof(UserAircraft.AIRPORTS_TYPE), (airportsType))).Equals(UserAircraft.AIRPORTS_TYPE.USER_SPECIFIED))
                {
                    aircraftData.departureAirport = Properties.Settings.Default.User_DepartureAirport;
                    aircraftData.arrivalAirport = Properties.Settings.Default.User_ArrivalAirport;

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserDescriptionUpdate(): Overriding airports with user choices, dep:{0}, arr:{1}",
                        aircraftData.departureAirport, aircraftData.arrivalAirport);

                }
            }
            catch (NullReferenceException e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSUserAircraftDescriptionUpdate(): Exception received from loading windows properties: {0}", e);
            }
            try
            {
                string flightNumber = Properties.Settings.Default.User_FlightNumber;
                // An empty or whitespace-only setting, for example "  ", leaves the existing
                // flight number unchanged.
                if (!String.IsNullOrWhiteSpace(flightNumber))
                {
                    aircraftData.flightNumber = flightNumber;

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserDescriptionUpdate(): Overriding flight number with user choices: {0}", flightNumber);
                }
            }
            catch (NullReferenceException e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSUserAircraftDescriptionUpdate(): Exception received from loading windows properties: {0}", e);
            }
            try
            {
                string callsign = Properties.Settings.Default.User_Callsign;
                // The same rule applies to the callsign: only non-blank text replaces
                // atcAirlineName.
                if (!String.IsNullOrWhiteSpace(callsign))
                {
                    aircraftData.atcAirlineName = callsign;

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserDescriptionUpdate(): Overriding callsign with user choices: {0}", callsign);
                }
            }
            catch (NullReferenceException e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSUserAircraftDescriptionUpdate(): Exception received from loading windows properties: {0}", e);
            }
        }

        /// <summary>
        /// Reads the flight type chosen in settings and converts it without range checking, so an
        /// unknown number yields an undefined FLIGHT_TYPE value rather than an error. PASSENGER is
        /// returned only when reading the settings throws a NullReferenceException.
        /// </summary>
        private FLIGHT_TYPE EvaluateUserFlightType()
        {
            try
            {
                uint userType = Properties.Settings.Default.User_FlightType;
                FLIGHT_TYPE selectedType = ((FLIGHT_TYPE)Enum.ToObject(typeof(FLIGHT_TYPE), (userType)));
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateUserFlightType: Using user value for flight type, {0}", selectedType);
                return selectedType;
            }
            catch (NullReferenceException e)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateUserFlightType(): Exception received from loading windows properties: {0}", e);
            }

            return FLIGHT_TYPE.PASSENGER;
        }

        protected void FSUserSlewUpdate(bool slewActive)
        {
            // The flag is stored before the indicator refresh so that
            // SetUserFlightControlIndicator sees the new slew state.
            _userAircraft.slewActive = slewActive;
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSUserSlewUpdate: User Slew On: {0}.", slewActive);
            SetUserFlightControlIndicator();
        }

        /// <summary>
        /// Recomputes the user flight's scheduled departure and arrival from the simulator time
        /// `now` and writes them into the user's table row. It returns without changes if either
        /// airport is unset, the user has no simulator object id, or no row has that id. It then
        /// restarts the user state machine against the new schedule.
        /// </summary>
        protected void FsUserScheduleUpdate(ref UserAircraft.SCHEDULE_TIME now)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbClient.FsUserScheduleUpdate() Now: {0},({1}),  _userAircraft:{2}.", now, now.ToStbDateTime(), _userAircraft);

            if (_userAircraft.ArrivalAirport == null || _userAircraft.DepartureAirport == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.FsUserScheduleUpdate(): At least one user airport is null, so schedule times cannot be set.");
                return;
            }

            if (UserAircraft.simObjectId == null)
            {
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("< StbClient.FsUserScheduleUpdate(): SPOT User Flight does not have an object id in the simulator.");
                return;
            }

            DataRow userFlight = _aiDataTable.Rows.Find(UserAircraft.simObjectId);
            if (userFlight == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.FsUserScheduleUpdate(): SPOT User Flight not found.");
                return;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserScheduleUpdate() Updating user flight {0}", FormatFlightDescription(userFlight));
            // Both views' scroll positions are captured before any cell or state changes. At the
            // end they are restored, so the views return to where the user left them after the row
            // is rewritten.
            ScrollManagers scrollCoordinator = new ScrollManagers(new UserScrollManager(_upperView), new UserScrollManager(_lowerView));
            scrollCoordinator.RecordScrollPosition();

            // are we definitely SCHEDULED or are we ON_REQUEST?
            long depZuluAbs = _userAircraft.EvaluateDepartureSchedule(ref now);
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                StbDateTimeAdapter depZulu = new StbDateTimeAdapter((ulong)depZuluAbs, InitialiserUnits.Seconds);
                TraceLogEx.Write("FsUserScheduleUpdate() Calculated User departure zulu: {0}", depZulu);
            }
            // The absolute column keeps zulu seconds, while the local adapter applies the
            // simulator's current time-zone offset for the displayed time and weekday.
            StbDateTimeAdapter departureLocalDT = new StbDateTimeAdapter((ulong)depZuluAbs, _simTime.timeZoneOffset);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserScheduleUpdate(): departureLocalDT {0}.", departureLocalDT);
            userFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = depZuluAbs;
            // The display text is formatted relative to the current simulator absolute time, so it
            // is expressed against "now".
            userFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = departureLocalDT.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None);
            userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = departureLocalDT.GetDayOfWeek(RoundingMethod.None);

            // Arrival depends on the new departure and on arrivalScheduleOffset from the live
            // settings, so changing that offset moves only the arrival.
            long arrZuluAbs = _userAircraft.EvaluateArrivalSchedule(ref now, depZuluAbs, _liveSettings.arrivalScheduleOffset);
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                StbDateTimeAdapter arrzulu = new StbDateTimeAdapter((ulong)arrZuluAbs, InitialiserUnits.Seconds);
                TraceLogEx.Write("FsUserScheduleUpdate() Calculated User arrival zulu: {0}", arrzulu);
            }
            StbDateTimeAdapter arrivalLocalDT = new StbDateTimeAdapter((ulong)arrZuluAbs, _simTime.timeZoneOffset);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserScheduleUpdate(): arrivalLocalDT {0}.", arrivalLocalDT);
            userFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = arrZuluAbs;
            userFlight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrivalLocalDT.FormatForFlightList((ulong)_simTime.absoluteTime, _simTime.timeZoneOffset, RoundingMethod.None);
            userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = arrivalLocalDT.GetDayOfWeek(RoundingMethod.None);

            // The pre-boarding start is derived from the new departure and both airports, using
            // SCHEDULE_TYPE.OTHER. The departure state is forced back to SCHEDULED whatever it was
            // before.
            _userAircraft.internalData.preBoardStartTimeA = CalcPreboardAbsTime((uint)UserAircraft.simObjectId, SCHEDULE_TYPE.OTHER, depZuluAbs, _userAircraft.DepartureAirport, _userAircraft.ArrivalAirport);
            _userAircraft.internalData.scheduleTimeZone = now.timeZone;
            _userAircraft.internalData.normalisedDepartureState = NORMALISED_DEPARTURE_STATE.SCHEDULED;

            // ResetState clears the user aircraft's state before re-evaluation, so the state
            // machine restarts from the new schedule rather than continuing from an older state.
            _userAircraft.ResetState();
            EvaluateUserAircraftState();

            scrollCoordinator.RecoverScrollPosition();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbClient.FsUserScheduleUpdate() Updated user flight {0}", FormatFlightDescription(userFlight));
        }

        /// <summary>
        /// Called from FSUIPC timer, takes updated
        /// state of user aircraft, and calls method
        /// to work out if they have met any scheduled
        /// popup events.
        /// </summary>
        /// <param name="updatedStateGroup">FSUIPC data fields</param>
        /// <param name="firstTime">If true, no popups</param>
        protected void FsUserStateUpdate(ref UserAircraft.FS_STATE updatedStateGroup, bool firstTime)
        {
            // Normalises the raw flag values before evaluation. A pushingback value of 3 becomes
            // 0, and any other value becomes 1.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserStateUpdate: updatedStateGroup:{0}, firstTime: {1}", updatedStateGroup, firstTime);

            //we always start before pushback is *done*, so better way
            //of detecting active pushback
            if (updatedStateGroup.pushingback == 3)
                updatedStateGroup.pushingback = 0;
            else
                updatedStateGroup.pushingback = 1;

            // fsState receives the group after only the pushback mapping. The engine, flap and
            // seatbelt adjustments below are made to updatedStateGroup afterwards, and because it
            // is a ref parameter, the caller also sees them.
            _userAircraft.fsState = updatedStateGroup;

            // All engines are collapsed into engine1Running. For example, engine3Running = 1 with
            // the others at 0 sets engine1Running to 1, and no running engine sets it to 0.
            if (updatedStateGroup.engine1Running == 1 ||
               updatedStateGroup.engine2Running == 1 ||
               updatedStateGroup.engine3Running == 1 ||
               updatedStateGroup.engine4Running == 1)
            {
                //any running engine counts as engine 1 running
                updatedStateGroup.engine1Running = 1;
            }
            else
                updatedStateGroup.engine1Running = 0;


            // Any flap value above 1 becomes 1, so flapsDown acts as a down/up flag during
            // evaluation.
            if (updatedStateGroup.flapsDown > 1)
            {
                updatedStateGroup.flapsDown = 1;
            }

            if (updatedStateGroup.onGround == 0)
            {
                //override seatblet setting if we know we are airborne
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserStateUpdate: Overriding Seatbelt setting {0} as we are airbourne.", updatedStateGroup.fastenBelts);
                // When not on the ground, the seatbelt flag is forced to 1 whatever the cockpit
                // switch reports.
                updatedStateGroup.fastenBelts = 1;
            }

            // EvaluateUserAircraftState passes this field by ref to EvaluateState, so it must hold
            // the adjusted group before that call.
            _userStateGroup = updatedStateGroup;

            EvaluateUserAircraftState();
        }

        /// <summary>
        /// Runs the user aircraft's state machine on `_userStateGroup` and the live settings. It
        /// acts only when EvaluateState returns a new state name, and returns early without a
        /// simulator object id or a matching table row.
        /// </summary>
        private void EvaluateUserAircraftState()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> STBClient.EvaluateUserAircraftState");

            if (UserAircraft.simObjectId == null)
            {
                if (TraceLogEx.traceSwitch.TraceError) TraceLogEx.Write("< STBClient.EvaluateUserAircraftState(): User Flight does not have an object id in the simulator.");
                return;
            }

            DataRow userFlightData = _aiDataTable.Rows.Find(UserAircraft.simObjectId);
            if (userFlightData == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateUserAircraftState: User Flight does not exist.");
                return;
            }

            // A null result means the state did not change, so no gate, runway, jetway or remark
            // work is done.
            string userState = _userAircraft.EvaluateState(ref _userStateGroup, _liveSettings);
            if (userState == null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateUserAircraftState: No Change userState:{0}", _userAircraft.internalData.fsState);
                return;
            }

            // Ground states near the gate assign a gate, and startup and shutdown also toggle the
            // jetway. Takeoff and landing assign a runway only if none is set yet, so the first
            // runway chosen for each leg is kept. Other state names cause no extra action but
            // still pass through InterpretChangedAircraftState.
            switch (userState)
            {
                case "takeoff 1":
                    if (_userAircraft.internalData.departureRunway == null)
                        SetUserRunway(userFlightData);
                    break;
                case "postflight support":
                case "arrival sleep":
                    SetUserGate(userFlightData);
                    break;
                case "preflight support":
                    SetUserGate(userFlightData);
                    break;
                case "shutdown":
                    SetUserGate(userFlightData);
                    ToggleJetway();
                    break;
                case "landing":
                    if (_userAircraft.internalData.arrivalRunway == null)
                        SetUserRunway(userFlightData);
                    break;
                case "startup":
                    SetUserGate(userFlightData);
                    ToggleJetway();
                    break;
                case "departure sleep":
                case "clearance":
                case "push back 1":
                    SetUserGate(userFlightData);
                    break;
                default:
                    break;
            }

            // The changed state is interpreted for the user flight's row using the same internal
            // data that EvaluateState updated.
            InterpretChangedAircraftState((uint)UserAircraft.simObjectId, userFlightData, userState,
                                          _userAircraft.internalData, true);

            // Boarding is entered only from PRE_BOARDING, and only once IsBoarding accepts the
            // pre-boarding start time set in FsUserScheduleUpdate.
            if (_userAircraft.internalData.normalisedDepartureState == NORMALISED_DEPARTURE_STATE.PRE_BOARDING &&
                IsBoarding(_userAircraft.internalData.preBoardStartTimeA))
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("EvaluateUserAircraftState: User going to state BOARDING.");
                UpdateDepartureState(userFlightData, ref _userAircraft.internalData, NORMALISED_DEPARTURE_STATE.BOARDING);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                string depRemark = "null";
                // Remark cells may hold DBNull, and casting DBNull to string would throw, so
                // DBNull is traced as "null".
                object depRemarkO = userFlightData[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION];
                if (depRemarkO != DBNull.Value)
                    depRemark = (string)depRemarkO;

                string arrRemark = "null";
                object arrRemarkO = userFlightData[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION];
                if (arrRemarkO != DBNull.Value)
                    arrRemark = (string)arrRemarkO;

                TraceLogEx.Write("< STBClient.EvaluateUserAircraftState: Departure Remark:{0}, Arrival Remark:{1}", depRemark, arrRemark);
            }
        }

        /// <summary>
        /// Moves the user's departure between airports while keeping each airport's departure count
        /// balanced. The old airport is decremented first. An empty name skips setting a new
        /// airport. If SetDepartureAirport leaves DepartureAirport null, no count is increased and
        /// the row is not changed.
        /// </summary>
        private void UserDepartureAirportChange(DataRow userFlight, string newDepartureAirport)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsUserDepartureAirportChanged()");

            if (_userAircraft.DepartureAirport != null)
            {
                // We need to decrement the usageCount of the previous airport.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserDepartureAirportChanged(): Decreasing departure counts for for old airport {0}.", _userAircraft.DepartureAirport);
                Airport.DECREASE_MOVEMENT_OUTCOME outcome = _userAircraft.DepartureAirport.DecreaseDeparturesCount();
                // The decrement outcome is handed on with the "Departures" label and the old
                // airport, so the result of lowering the count is handled in one place.
                HandleDecreaseAirportCountResult("Departures", _userAircraft.DepartureAirport, outcome);
            }

            if (newDepartureAirport != "")
            {
                _userAircraft.SetDepartureAirport(newDepartureAirport);

                if (_userAircraft.DepartureAirport != null)
                {
                    // We need to increment the usageCount of the next airport.
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserDepartureAirportChanged(): Increasing departure counts for new airport {0}.", _userAircraft.DepartureAirport);
                    _userAircraft.DepartureAirport.IncreaseDeparturesCount();

                    // The distance is recomputed only after the new airport is in place, because
                    // it depends on that airport.
                    _userAircraft.UpdateDepartureDistance();

                    // Clearing the stored runway avoids showing a runway from the previous
                    // departure airport.
                    userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_RUNWAY] = System.DBNull.Value;
                    userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = _userAircraft.DepartureAirport.icaoCode;
                    if (_liveSettings.foldToUpperCase)
                        userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = _userAircraft.DepartureAirport.description.ToUpper();
                    else
                        userFlight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = _userAircraft.DepartureAirport.description;
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsUserDepartureAirportChanged()");
        }

        /// <summary>
        /// Mirrors UserDepartureAirportChange for the arrival side. It decrements the old airport's
        /// arrivals count, and if a new airport resolves, it increments that airport's count,
        /// updates the distance, clears the arrival runway and writes the ICAO code and
        /// description.
        /// </summary>
        protected void UserArrivalAirportChange(DataRow userFlight, string newArrivalAirport)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> FsUserArrivalAirportChanged()");

            if (_userAircraft.ArrivalAirport != null)
            {
                // We need to decrement the usageCount of the previous airport.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserArrivalAirportChanged(): Decreasing arrivals count for old airport {0}.", _userAircraft.ArrivalAirport);

                Airport.DECREASE_MOVEMENT_OUTCOME outcome = _userAircraft.ArrivalAirport.DecreaseArrivalsCount();
                HandleDecreaseAirportCountResult("Arrivals", _userAircraft.ArrivalAirport, outcome);
            }

            if (newArrivalAirport != "")
            {
                _userAircraft.SetArrivalAirport(newArrivalAirport);

                if (_userAircraft.ArrivalAirport != null)
                {
                    // We need to increment the usageCount of the next airport.
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FsUserArrivalAirportChanged(): Increasing arrivals count for new airport {0}.", _userAircraft.ArrivalAirport);
                    _userAircraft.ArrivalAirport.IncreaseArrivalsCount();

                    _userAircraft.UpdateArrivalDistance();

                    userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_RUNWAY] = System.DBNull.Value;
                    userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = _userAircraft.ArrivalAirport.icaoCode;
                    if (_liveSettings.foldToUpperCase)
                        userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = _userAircraft.ArrivalAirport.description.ToUpper();
                    else
                        userFlight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = _userAircraft.ArrivalAirport.description;
                }
            }
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< FsUserArrivalAirportChanged()");
        }

        /// <summary>
        /// Classifies a flight from its callsign. A callsign equal to the upper-cased aircraft type
        /// or to the tail registration marks GENERAL aviation with no IATA code, named by type or
        /// else registration. For example, callSign "C172" with type "c172" becomes GENERAL named
        /// "C172". Anything else is PASSENGER, named by the callsign, with the configured default
        /// flight prefix. If callSign and aircraftType are both null, they compare equal, so the
        /// name is tailReg.
        /// </summary>
        private void EvaluateFlightData(string callSign, string aircraftType, string tailReg, out string airlineName, out string iataCode, out FLIGHT_TYPE flightType)
        {
            if (aircraftType != null)
              aircraftType = aircraftType.ToUpper();

            if (callSign == aircraftType || callSign == tailReg)
            {
                flightType = FLIGHT_TYPE.GENERAL;
                iataCode = null;
                if (aircraftType != null)
                    airlineName = aircraftType;
                else
                    airlineName = tailReg;
            }
            else
            {
                flightType = FLIGHT_TYPE.PASSENGER;
                airlineName = callSign;
                iataCode = _config.defaultFlightPrefix;
            }
        }

        private CONFIGURATION_DATA GetAirlineData(string callSign, string aircraftType, string tailReg)
        {
            // A known callsign returns the airline database entry directly. A null callsign skips
            // the lookup and always gets a newly built configuration.
            if (callSign != null)
            {
                CONFIGURATION_DATA airlineConfig;
                if (_airlineDatabase.TryGetValue(callSign, out airlineConfig) == true)
                    return airlineConfig;
            }

            string iataCode = null;
            string airlineName;
            FLIGHT_TYPE flightType;
            EvaluateFlightData(callSign, aircraftType, tailReg, out airlineName, out iataCode, out flightType);

            // The fallback configuration is not added to `_airlineDatabase`, so every miss builds
            // a new one.
            CONFIGURATION_DATA airlineConfigNew = new CONFIGURATION_DATA(airlineName, iataCode, null, flightType);
            return airlineConfigNew;
        }

        /// <summary>
        /// Produces the display callsign. An empty callsign, one equal to the registration, or
        /// exactly "NONE" falls back to the upper-cased aircraft type or else the registration. For
        /// example, callsign "G-ABCD" with the same registration and type "b738" gives "B738". Any
        /// other callsign is upper-cased.
        /// </summary>
        private string NormaliseCallSign(string callSign, string aircraftType, string aircraftTitle, string registration)
        {
            string normalised = null;

            if (string.IsNullOrEmpty(callSign) || callSign == registration || callSign == "NONE")
            {
                if (aircraftType != null)
                    normalised = aircraftType.ToUpper();
                else
                    normalised = registration;
            }
            else
                normalised = callSign.ToUpper();

            // Commas become spaces, so for example "ABC,1" becomes "ABC 1".
            normalised = normalised.Replace(',', ' ');
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("NormaliseCallSign(): Normalised callsign to {0} from raw value {1}.", normalised, callSign);

            // A paint-title override is applied after all other rules and replaces the normalised
            // value, upper-cased.
            if (_callSignOverridesDatabase != null && aircraftTitle != null)
            {
                string overrideCallsign;
                if (_callSignOverridesDatabase.TryGetValue(aircraftTitle, out overrideCallsign) == true)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("NormaliseCallSign(): Changing callsign from {0} to {1} for paint title {2} at request of paint map.", normalised, overrideCallsign, aircraftTitle);
                    normalised = overrideCallsign.ToUpper();
                }
            }

            return normalised;
        }

        /// <summary>
        /// Builds a new row for a simulator object from its fixed data and optional schedule. The
        /// row comes from NewRow, so it has the table's columns but is not yet in the table, and
        /// the caller receives it to add. Airports, callsign, airline data, schedule times, initial
        /// state and display text are all filled in here.
        /// </summary>
        private DataRow CreateFlightRecord(uint fsObjectId, ref AI_FIXED_DATA_GROUP fsData,
            FlightSchedule aiFlightSched)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> CreateFlightRecord #{0}#", fsObjectId);

            //because we perform the string find on titles, titles with ' cause problems. Fix that here.
            if (fsData.aircraftTitle == null)
                Language.Dialogue("CreateFlightRecord: fsData.AircraftTitle is null", Language.MsgSeverity.Error, this);
            // The title is trimmed and each apostrophe replaced by a space only when one is
            // present. For example, "Test 'A' paint" becomes "Test  A  paint".
            if (fsData.aircraftTitle.Contains("'"))
                fsData.aircraftTitle = fsData.aircraftTitle.Trim().Replace('\'', ' ');

            //because FSUIPC adds extra white space
            string acType = Aircraft.FormatType(fsData.aircraftMake, fsData.aircraftModel);
            if (_aircraftDB == null)
                Language.Dialogue("CreateFlightRecord: _aircraftDB is null", Language.MsgSeverity.Error, this);
            // aircraftType is the display name after the database override. The callsign and
            // airline rules below still use the unmodified acType.
            string aircraftType = _aircraftDB.OverrideName(acType);
            string callsign = NormaliseCallSign(fsData.atcAirlineName, acType, fsData.aircraftTitle, fsData.atcID);

            CONFIGURATION_DATA airlineData = GetAirlineData(callsign, acType, fsData.atcID);
            // The logo cache is keyed by the normalised callsign, the same value stored in
            // ATC_AIRLINE_NAME.
            UpdateAirlineLogoCache(callsign);

            if (_aiDataTable == null)
                Language.Dialogue("CreateFlightRecord: _aiDataTable is null", Language.MsgSeverity.Error, this);
            DataRow flightData = _aiDataTable.NewRow();

            //(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS
            InternalData intData = new InternalData();
            flightData[(int)AI_DATA_TABLE_COLUMNS.INTERNAL_FLIGHT_DETAILS] = intData;

            flightData[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID] = fsObjectId;
            if (aiFlightSched != null)
            {
                // Both the schedule id and the flight-plan id are taken from the schedule's id.
                intData.scheduleId = aiFlightSched.id;
                intData.flightPlanId = aiFlightSched.id;
            }

            if (_cacheManager == null)
                Language.Dialogue("CreateFlightRecord: _cacheManager is null", Language.MsgSeverity.Error, this);

            //needs to be done outwith below
            Airport departureAirport = _cacheManager.airports.Get(fsData.departureIcao, false);
            Airport arrivalAirport = _cacheManager.airports.Get(fsData.arrivalIcao, false);

            // Weekday values 0 to 6 take the BGL schedule path. Any larger value is treated as a
            // flight with no BGL timetable.
            if (fsData.weekDayL > 6)
                ConfigureNonBglRecord(flightData, intData, ref fsData);
            else
            {
                long depZuluAbs = ConfigureBglRecordTimes(flightData, intData, ref fsData);

                // The BGL departure time returned by ConfigureBglRecordTimes sets the pre-boarding
                // start, as FsUserScheduleUpdate does for the user flight.
                intData.preBoardStartTimeA = CalcPreboardAbsTime(fsObjectId, SCHEDULE_TYPE.BGL, depZuluAbs, departureAirport, arrivalAirport);
                intData.scheduleType = SCHEDULE_TYPE.BGL;
            }

            flightData[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_ICAO] = fsData.arrivalIcao;
            flightData[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_ICAO] = fsData.departureIcao;
            flightData[(int)AI_DATA_TABLE_COLUMNS.ATC_ID] = fsData.atcID;

            flightData[(int)AI_DATA_TABLE_COLUMNS.ATC_AIRLINE_NAME] = callsign;
            intData.slewActive = Convert.ToBoolean(fsData.isSlewActive);
            intData.fsAircraftName = acType;
            intData.scheduleTimeZone = fsData.timeZone;

            InterpretIntitialAircraftState(flightData, ref fsData, intData);

            flightData[(int)AI_DATA_TABLE_COLUMNS.FLIGHT_TYPE] = airlineData.flightType;
            intData.flightType = airlineData.flightType;
            // New rows always start with SCHEDULED arrival and departure remarks, translated as
            // PASSENGER whatever the flight's actual type.
            flightData[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_STATE_DESCRIPTION] = TranslateArrivalState(NORMALISED_ARRIVAL_STATE.SCHEDULED, FLIGHT_TYPE.PASSENGER);
            flightData[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_STATE_DESCRIPTION] = TranslateDepartureState(NORMALISED_DEPARTURE_STATE.SCHEDULED, FLIGHT_TYPE.PASSENGER);

            string fightNumber;
            // A supplied schedule's flight-plan number takes precedence over the simulator's own
            // flight number.
            if (aiFlightSched == null)
                fightNumber = fsData.flightNumber;
            else
                fightNumber = aiFlightSched.flightPlan.flightNumber;
            intData.fsFlightNumber = fightNumber;

            // FormatFlightCode may return null, in which case TB_FLIGHT_NUMBER is left unset in
            // both branches below.
            string timeCode = FormatFlightCode(airlineData.flightType, airlineData.iataCode, fightNumber);

            intData.initialFsState = fsData.fsState;

            // Both branches write the same columns and differ only in upper-casing. NLS_FS_STATE
            // starts as the placeholder "no data".
            if (_liveSettings.foldToUpperCase)
            {
                flightData[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = arrivalAirport.description.ToUpper();
                flightData[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = departureAirport.description.ToUpper();
                flightData[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = aircraftType.ToUpper();
                flightData[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = fsData.aircraftTitle.ToUpper();
                flightData[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = airlineData.publicAirlineName.ToUpper();
                flightData[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = Aircraft.getNlsFlightType(airlineData.flightType).ToUpper();
                flightData[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = "no data".ToUpper();
                if (timeCode != null)
                    flightData[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = timeCode.ToUpper();
            }
            else
            {
                flightData[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_AIRPORT_DESCRIPTION] = arrivalAirport.description;
                flightData[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_AIRPORT_DESCRIPTION] = departureAirport.description;
                flightData[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TYPE] = aircraftType;
                flightData[(int)AI_DATA_TABLE_COLUMNS.AIRCRAFT_TITLE] = fsData.aircraftTitle;
                flightData[(int)AI_DATA_TABLE_COLUMNS.PUBLIC_AIRLINE_NAME] = airlineData.publicAirlineName;
                flightData[(int)AI_DATA_TABLE_COLUMNS.NLS_FLIGHT_TYPE] = Aircraft.getNlsFlightType(airlineData.flightType);
                flightData[(int)AI_DATA_TABLE_COLUMNS.NLS_FS_STATE] = "no data";
                if (timeCode != null)
                    flightData[(int)AI_DATA_TABLE_COLUMNS.TB_FLIGHT_NUMBER] = timeCode;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) WriteNewFlightMessage("< CreateFlightRecord: ", flightData);
            return flightData;
        }

        /// <summary>
        /// Fills schedule columns for a flight without BGL times. Both absolute times default to
        /// long.MaxValue. A sleeping aircraft keeps those defaults. Otherwise each enabled default
        /// uses the current absolute time, and an enroute departure is moved back 10 hours (36000
        /// s), so absoluteTime 100000 gives departure 64000.
        /// </summary>
        private void ConfigureNonBglRecord(DataRow flight, InternalData intData, ref AI_FIXED_DATA_GROUP aiData)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ConfigureNonBglRecord() ObjectId:" + flight[(int)AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID].ToString());
            flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = long.MaxValue;
            flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = long.MaxValue;
            if (aiData.fsState != "sleep")
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("ConfigureNonBglRecord TimeDefaults: defaultNonBglArrTime {0}, defaultNonBglDepTime {1}",
                    _liveSettings.defaultNonBglArrTime, _liveSettings.defaultNonBglDepTime);
                if (_liveSettings.defaultNonBglDepTime)
                {
                    if (aiData.fsState == "enroute")
                        flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = aiData.absoluteTime - (10 * 60 * 60); //Aircraft journey, to maximise chance of scrolling to it, give it a start time of 10 hours.
                    else
                        flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = aiData.absoluteTime;
                }

                if (_liveSettings.defaultNonBglArrTime)
                    flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = aiData.absoluteTime;
            }
            // "??:??" and UInt16.MaxValue stand in for the unknown local times and weekdays, and a
            // long.MaxValue pre-boarding start keeps such flights from reaching boarding by time.
            flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = "??:??";
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = (UInt16)UInt16.MaxValue;
            flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = "??:??";
            flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = (UInt16)UInt16.MaxValue;
            intData.preBoardStartTimeA = long.MaxValue;
            intData.scheduleType = SCHEDULE_TYPE.OTHER;
        }

        private long ConfigureBglRecordTimes(DataRow flight, InternalData intData, ref AI_FIXED_DATA_GROUP fsData)
        {
            // Arrival is the estimated travel time plus the configured arrival offset, added to
            // the current time. For example, absoluteTime 50000, estArrival 3600 and offset 300
            // give 53900. Departure is absoluteTime plus estDeparture, so 600 gives 50600.
            int aiEstTravelTime = (int)fsData.estArrival + _liveSettings.arrivalScheduleOffset;
            long arrZuluAbs = fsData.absoluteTime + aiEstTravelTime;
            flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME] = arrZuluAbs;

            long depZuluAbs = fsData.absoluteTime + fsData.estDeparture;
            flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME] = depZuluAbs;

            //deal with departures
            StbDateTimeAdapter depDate = new StbDateTimeAdapter((ulong)depZuluAbs, fsData.timeZone);
            flight[(int)AI_DATA_TABLE_COLUMNS.DEPARTURE_DAY_OF_THE_WEEK] = depDate.GetDayOfWeek(RoundingMethod.None);
            string depTime = depDate.FormatForFlightList((ulong)fsData.absoluteTime, fsData.timeZone, RoundingMethod.None);

            //deal with arrivals
            StbDateTimeAdapter arrDate = new StbDateTimeAdapter((ulong)arrZuluAbs, fsData.timeZone); 
            flight[(int)AI_DATA_TABLE_COLUMNS.ARRIVAL_DAY_OF_THE_WEEK] = arrDate.GetDayOfWeek(RoundingMethod.None);
            string arrTime = arrDate.FormatForFlightList((ulong)fsData.absoluteTime, fsData.timeZone, RoundingMethod.None);

            if (_liveSettings.foldToUpperCase)
            {
                flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrTime.ToUpper();
                flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = depTime.ToUpper();   
            }
            else
            {
                flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_LOCAL_TIME] = arrTime;
                flight[(int)AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_LOCAL_TIME] = depTime;
            }

            // The departure time is returned so that the caller can derive the pre-boarding start
            // from it.
            return depZuluAbs;
        }
    }
}
