/*
 * Turns SimConnect data replies into calls on the client's FS handlers and drives the flyby
 * observer camera. OnRecvSimobjectData picks a case by request ID, takes the first element of the
 * reply's data array as the struct registered for that request, adjusts day numbers and time zone
 * fields, then forwards it. OnReceiveSimobjectDataByType handles multi-entry list replies,
 * carrying one exception message across the entries and reporting it on the last one. Shared state
 * includes _liveSettings, whose Zulu presentation zeroes offsets, and _obsFlybyTracker, created
 * when a flyby is activated and used by later position replies to move the observer.
 */
using System;
using System.Text;
using System.Windows.Forms;
using static PELRENIX.Simulator.Objects.Aircraft;
using PELRENIX.STB.Client;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Utilities;
using LockheedMartin.Prepar3D.SimConnect;
using FsTime = PELRENIX.STB.Utilities.FsTime;

namespace PELRENIX.STB.SimConnectWrapper
{
    public sealed partial class SimConnectWrapper_P3D_V5 : STBClient
    {
        #region Event handlers

        /// <summary>
        /// Each case unboxes element 0 of dwData to the struct type that belongs to its request ID,
        /// so the data definition used when the request was made must match that type, or the cast
        /// throws. Cases that carry times call NormaliseDayNumberToFsxFormat on each day field and,
        /// in Zulu presentation, zero the time zone field before the handler sees the struct.
        /// </summary>
        private void OnRecvSimobjectData(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA data)
        {
            // Request IDs arrive as uint and are cast back to the enum the requests were made
            // with; any value without its own case falls through to the default AI update branch.
            switch ((StbSimConnect.DATA_REQUESTS) data.dwRequestID)
            {
                // Both signal rates share one handling path, so the receiver cannot tell which
                // rate produced a given tick.
                case StbSimConnect.DATA_REQUESTS.PERIODIC_SIGNAL:
                case StbSimConnect.DATA_REQUESTS.PERIODIC_SIGNAL_4Hz:
                {
                    var simTime = (FsTime.SIM_TIME) ((object[]) data.dwData)[0];
                    NormaliseDayNumberToFsxFormat(ref simTime.simDayL);
                    NormaliseDayNumberToFsxFormat(ref simTime.simDayZ);
                    // In Zulu presentation the offset is forced to 0, so the handler gets the same
                    // offset whatever time zone the simulator reported.
                    if (this._liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) simTime.timeZoneOffset = 0;
                    this.FSPeriodicSignal(ref simTime);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.NEW_FLIGHT_CREATED:
                {
                    var newFlightDataRef = (AI_FIXED_DATA_GROUP) ((object[]) data.dwData)[0];
                    // estArrival is incremented by one here, in FS_DATE_TIME_FLAGS and in the
                    // ALL_AI_AIRCRAFT_DATA list reply, but not in ALL_AI_AIRCRAFT_PLAN_FOR_SAVE,
                    // which otherwise gets the same day and zone handling.
                    newFlightDataRef.estArrival += 1;
                    NormaliseDayNumberToFsxFormat(ref newFlightDataRef.weekDayL);
                    NormaliseDayNumberToFsxFormat(ref newFlightDataRef.weekDayZ);
                    if (this._liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) newFlightDataRef.timeZone = 0;
                    this.FSNewFlightCreated(data.dwObjectID, ref newFlightDataRef);
                    break;
                }
                // Uses the same struct and the same adjustments as NEW_FLIGHT_CREATED, but routes
                // to FSNextFlightSchedule with the object ID.
                case StbSimConnect.DATA_REQUESTS.FS_DATE_TIME_FLAGS:
                {
                    var savedFlagsRef = (AI_FIXED_DATA_GROUP) ((object[]) data.dwData)[0];
                    savedFlagsRef.estArrival += 1;
                    NormaliseDayNumberToFsxFormat(ref savedFlagsRef.weekDayL);
                    NormaliseDayNumberToFsxFormat(ref savedFlagsRef.weekDayZ);
                    if (this._liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) savedFlagsRef.timeZone = 0;
                    this.FSNextFlightSchedule(data.dwObjectID, ref savedFlagsRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.CRASH_DETECTION_ENABLED:
                {
                    var wrapper = (StbSimConnect.INTEGER_WRAPPER) ((object[]) data.dwData)[0];
                    // Convert.ToBoolean on a number gives false for zero and true for any other
                    // value, negatives included.
                    this._crashDetectionEnabled = Convert.ToBoolean(wrapper.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.PERIODIC_CHASE_USER_DATA:
                {
                    var userVectorRef = (COMPLEX_VECTOR) ((object[]) data.dwData)[0];
                    this.FSChase_UserVector(ref userVectorRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.PERIODIC_CHASE_SECONDARY_DATA:
                {
                    var aiVectorRef = (SIMPLE_VECTOR) ((object[]) data.dwData)[0];
                    this.FSChase_AIVector(ref aiVectorRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.PERIODIC_FOLLOW_USER_DATA:
                {
                    var userVectorRef = (WORLD_COORDINATES_ALTITUDE_SPEED) ((object[]) data.dwData)[0];
                    this.FSFollow_UserVector(ref userVectorRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.PERIODIC_FOLLOW_SECONDARY_DATA:
                {
                    var aiVectorRef = (WORLD_COORDINATES_HEADING) ((object[]) data.dwData)[0];
                    this.FSFollow_AIVector(ref aiVectorRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.SLEW_ON_OFF_CHASE:
                {
                    StbSimConnect.INTEGER_WRAPPER slewMode = (StbSimConnect.INTEGER_WRAPPER) ((object[]) data.dwData)[0];
                    // Only values above zero count as on here, so a value of -1 reports slew off,
                    // unlike the Convert.ToBoolean rule used for ON_OFF_SLEW_CENTER.
                    if (slewMode.value > 0) FSChase_SlewState(true);
                    else FSChase_SlewState(false);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.FS_REMOVE_AI_OBJECT:
                {
                    // Carries the object's final position together with its object ID so the
                    // handler can match it to the object being removed.
                    var lastCoordsRef = (WORLD_COORDINATES) ((object[]) data.dwData)[0];
                    this.FSDeleteAICoordinates(data.dwObjectID, ref lastCoordsRef);
                    break;
                }
                // The plain request and the list-callback request deliver the same 32-character
                // string wrapper and go to the same handler.
                case StbSimConnect.DATA_REQUESTS.ALL_AI_GATE_DATA:
                case StbSimConnect.DATA_REQUESTS.ALL_AI_GATE_DATA_ON_LIST_CALLBACK:
                {
                    var currentGateRef = (StbSimConnect.STRING32_WRAPPER) ((object[]) data.dwData)[0];
                    this.FsStbOperatedArrivalGate(data.dwObjectID, currentGateRef.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.SQUAKE_CHANGED:
                {
                    var wrapper = (StbSimConnect.INTEGER_WRAPPER) ((object[]) data.dwData)[0];
                    // The integer is forwarded unchanged, with no scaling or decoding on this
                    // side.
                    this.FSAIComFrequency(wrapper.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.LISTEN_AI_NOW:
                {
                    var wrapper = (StbSimConnect.INTEGER_WRAPPER) ((object[]) data.dwData)[0];
                    this.FSBeginListenAI(wrapper.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.COM_FREQ_485:
                {
                    var comFreq = (StbSimConnect.INTEGER_WRAPPER) ((object[]) data.dwData)[0];
                    // The value is cast to uint before it is forwarded, which is the type
                    // FSUserCom1Changed takes.
                    this.FSUserCom1Changed((uint) comFreq.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.USER_DESCRIPTION_UPDATE:
                {
                    var descRef = (UserAircraft.DESCRIPTION) ((object[]) data.dwData)[0];
                    this.FsUserDescriptionUpdate(ref descRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.USER_SCHEDULE_UPDATE:
                {
                    var schedRef = (UserAircraft.SCHEDULE_TIME) ((object[]) data.dwData)[0];
                    // This struct has a single day field and no estArrival, so only the day is
                    // normalised and the zone zeroed in Zulu presentation.
                    NormaliseDayNumberToFsxFormat(ref schedRef.dayOfTheWeek);
                    if (this._liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) schedRef.timeZone = 0;
                    this.FsUserScheduleUpdate(ref schedRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.ARRIVAL_RUNWAY:
                {
                    // Runway names use the 8-character wrapper while the gate cases use the
                    // 32-character one; the wrapper must match the definition the request was made
                    // with.
                    var classRef = (StbSimConnect.STRING8_WRAPPER) ((object[]) data.dwData)[0];
                    this.FSArrivalRunway(data.dwObjectID, classRef.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.DEPARTURE_RUNWAY:
                {
                    var classRef = (StbSimConnect.STRING8_WRAPPER) ((object[]) data.dwData)[0];
                    this.FSDepartureRunway(data.dwObjectID, classRef.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.ARRIVAL_GATE:
                {
                    var classRef = (StbSimConnect.STRING32_WRAPPER) ((object[]) data.dwData)[0];
                    this.FSArrivalParking(data.dwObjectID, classRef.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.DEPARTURE_GATE:
                {
                    var classRef = (StbSimConnect.STRING32_WRAPPER) ((object[]) data.dwData)[0];
                    this.FSDepartureParking(data.dwObjectID, classRef.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.BGL_FLIGHT_STRING:
                {
                    // The flight string uses the same 8-character wrapper as the runway cases.
                    var stringRef = (StbSimConnect.STRING8_WRAPPER) ((object[]) data.dwData)[0];
                    this.FSFlightNumber(data.dwObjectID, stringRef.value);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.ON_OFF_SLEW_CENTER:
                {
                    var wrapper = (StbSimConnect.INTEGER_WRAPPER) ((object[]) data.dwData)[0];
                    this.FSUserSlewUpdate(Convert.ToBoolean(wrapper.value));
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.ALL_AI_AIRCRAFT_PLAN_FOR_SAVE:
                {
                    var numbersRef = (AI_FIXED_DATA_GROUP) ((object[]) data.dwData)[0];
                    NormaliseDayNumberToFsxFormat(ref numbersRef.weekDayL);
                    NormaliseDayNumberToFsxFormat(ref numbersRef.weekDayZ);
                    if (this._liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) numbersRef.timeZone = 0;
                    this.FSAINonBGLFlightPlan(data.dwObjectID, ref numbersRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.USER_STATIC_PARAMETERS:
                {
                    var userStateRef = (UserAircraft.FS_STATE) ((object[]) data.dwData)[0];
                    // The boolean passed on is the only thing that tells this routine-update reply
                    // apart from the _FOR_SAVE variant below.
                    this.FsUserStateUpdate(ref userStateRef, false);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.USER_STATIC_PARAMETERS_FOR_SAVE:
                {
                    var userStateRef = (UserAircraft.FS_STATE) ((object[]) data.dwData)[0];
                    this.FsUserStateUpdate(ref userStateRef, true);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.USER_DYNAMIC_VECTOR_DATA:
                {
                    var vectorRef = (SIMPLE_VECTOR) ((object[]) data.dwData)[0];
                    // This request passes true to FsUserVectorUpdate, and the NOT_FOR_SAVE variant
                    // below passes false; the struct is the same for both.
                    this.FsUserVectorUpdate(ref vectorRef, true);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.USER_DYNAMIC_VECTOR_DATA_NOT_FOR_SAVE:
                {
                    var vectorRef = (SIMPLE_VECTOR) ((object[]) data.dwData)[0];
                    // The null check comes first, so the short-circuit stops before
                    // _obsFlybyTracker is used when no flyby has been activated. The literal
                    // "init" stands in the place where the default branch passes the AI's fsState.
                    if (_obsFlybyTracker != null && StbObserver.IsFlybyObserverActive() && StbObserver.IsObserverTrackingAi(data.dwObjectID) && _obsFlybyTracker.IsObsRepositionRequired("init", vectorRef.latitude, vectorRef.longitude))
                    {
                        // Starts a one-shot position request whose reply comes back to this method
                        // under FLYBY_MOVE_OBSERVER and moves the observer.
                        RequestAiVectorsForFlyby(data.dwObjectID, StbSimConnect.DATA_REQUESTS.FLYBY_MOVE_OBSERVER);
                    }

                    this.FsUserVectorUpdate(ref vectorRef, false);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.FS_EXEC_TIMEZONE_CHANGE:
                {
                    var changeRef = (FsTime.TIME_ZONE_CHANGE) ((object[]) data.dwData)[0];
                    // The zero is applied before the comparison, so in Zulu presentation any
                    // stored offset other than 0 triggers a change call with 0.
                    if (this._liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) changeRef.zuluOffsetMinutes = 0;

                    //	If there has been no change, drop the notification, otherwise update for change.
                    if (_currentTimeZoneMinutes != changeRef.zuluOffsetMinutes) this.FsTimeZoneChange(changeRef.currentTimeAbs, changeRef.zuluOffsetMinutes);
                    else if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.TimeZoneChange: Discarding time zone notification as zone has not changed.");
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.FLIGHT_SIM_FOR_SAVE:
                {
                    // Gets the same day normalisation and Zulu zeroing as the periodic signal, but
                    // goes to FsTimeSimStart instead.
                    var flightRef = (FsTime.SIM_TIME) ((object[]) data.dwData)[0];
                    NormaliseDayNumberToFsxFormat(ref flightRef.simDayL);
                    NormaliseDayNumberToFsxFormat(ref flightRef.simDayZ);
                    if (this._liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) flightRef.timeZoneOffset = 0;
                    this.FsTimeSimStart(ref flightRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.USER_DYNAMIC_VECTOR_DATA_SIM_START:
                {
                    var vectorRef = (SIMPLE_VECTOR) ((object[]) data.dwData)[0];
                    this.FsUserVectorSimStart(ref vectorRef);
                    break;
                }
                case StbSimConnect.DATA_REQUESTS.FS_ARRIVAL_FINAL_PARKING:
                {
                    var classRef = (StbSimConnect.STRING32_WRAPPER) ((object[]) data.dwData)[0];
                    this.FsArrivalParkingFinal(data.dwObjectID, classRef.value);
                    break;
                }
                // This is the reply to RequestAiVectorsForFlyby. _obsFlybyTracker is used without
                // a null check here; in this file that request is only made after the tracker has
                // been checked as not null.
                case StbSimConnect.DATA_REQUESTS.FLYBY_MOVE_OBSERVER:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbSimConnect.DATA_REQUESTS.FLYBY_MOVE_OBSERVER: received vector for {0}", data.dwObjectID);
                    SIMOBJECT_SITUATION_FOR_OBSERVER aiSituationObs = (SIMOBJECT_SITUATION_FOR_OBSERVER) ((object[]) data.dwData)[0];

                    // The tracker works out the next observer latitude, longitude and altitude
                    // from the AI's situation and the live settings, and the result is applied to
                    // the simulator observer straight away.
                    SIMCONNECT_DATA_LATLONALT observerLocation = _obsFlybyTracker.CalcNextObserverLocation(ref aiSituationObs, _liveSettings); 

                    StbObserver.SetSimObserverPosition(_simconnect, ref observerLocation);
                    break;
                case StbSimConnect.DATA_REQUESTS.FLYBY_OBSERVER_SWITCH_SIDES:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbSimConnect.DATA_REQUESTS.FLYBY_OBSERVER_SWITCH_SIDES: received situation for {0}", data.dwObjectID);
                    WORLD_COORDINATES_HEADING headingOnly = (WORLD_COORDINATES_HEADING) ((object[]) data.dwData)[0];

                    // Only a heading is delivered, and the tracker uses it to place the observer
                    // on the other side.
                    SIMCONNECT_DATA_LATLONALT switchedLocation = _obsFlybyTracker.SwitchObsPosition(ref headingOnly); 

                    StbObserver.SetSimObserverPosition(_simconnect, ref switchedLocation);
                    break;
                case StbSimConnect.DATA_REQUESTS.FLYBY_ACTIVATE_OBSERVER:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbSimConnect.DATA_REQUESTS.FLYBY_ACTIVATE_OBSERVER: received vector for {0}", data.dwObjectID);
                    // Both activation replies build a new tracker through ActivateFlybyObserver;
                    // the flag is true for an AI target and false when the user aircraft is
                    // observed.
                    ActivateFlybyObserver(data, true);
                    break;
                case StbSimConnect.DATA_REQUESTS.FLYBY_OBSERVE_USER:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbSimConnect.DATA_REQUESTS.FLYBY_OBSERVE_USER: received vector for {0}", data.dwObjectID);
                    ActivateFlybyObserver(data, false);
                    break;
                case StbSimConnect.DATA_REQUESTS.GET_USER_FS_OBJECT_ID:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbSimConnect.DATA_REQUESTS.GET_USER_FS_OBJECT_ID: User Aicraft Object ID #{0}#", data.dwObjectID);
                    // UserAircraft.simObjectId is reached through the type name, so the user
                    // aircraft ID is stored in one place shared by every reader of that member.
                    UserAircraft.simObjectId = data.dwObjectID;
                    break;
                default:
                    // Any request ID not listed above is read as AI event data, so adding a
                    // request with another struct type needs its own case before this one.
                    var aiDataRef = (AI_EVENT_DATA_GROUP) ((object[]) data.dwData)[0];
                    // Same flyby check as the user vector case, but here the AI's own fsState goes
                    // to the tracker. The observer is only moved when this object is the one being
                    // tracked.
                    if (_obsFlybyTracker != null && StbObserver.IsFlybyObserverActive() && StbObserver.IsObserverTrackingAi(data.dwObjectID) && _obsFlybyTracker.IsObsRepositionRequired(aiDataRef.fsState, aiDataRef.latitude, aiDataRef.longitude))
                    { 
                        RequestAiVectorsForFlyby(data.dwObjectID, StbSimConnect.DATA_REQUESTS.FLYBY_MOVE_OBSERVER);
                    }

                    // The AI update handler runs after any flyby request has been queued, and it
                    // gets the struct by value rather than by ref.
                    this.FSAIObjectUpdated(data.dwObjectID, aiDataRef);

                    break;
            }
        }


        /// <summary>
        /// Any existing tracker is replaced with a new one, so each activation starts the flyby
        /// from a fresh state. The first observer position is then worked out from the delivered
        /// situation and passed to ConfigureObserverTracking together with the target object ID.
        /// </summary>
        private void ActivateFlybyObserver(SIMCONNECT_RECV_SIMOBJECT_DATA data, bool activateAiView)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnect.ActivateFlybyObserver() activateAiView: {0}", activateAiView);

            _obsFlybyTracker = new ObserverFlybyTracker();

            SIMOBJECT_SITUATION_FOR_OBSERVER aiSituation = (SIMOBJECT_SITUATION_FOR_OBSERVER) ((object[]) data.dwData)[0];

            SIMCONNECT_DATA_LATLONALT observerLocation = _obsFlybyTracker.CalcNextObserverLocation(ref aiSituation, _liveSettings); 

            // The VIEW_AI_EX_OBSERVER_FLYBY request ID and the activateAiView flag are passed
            // through, and the observer location is passed by ref.
            ConfigureObserverTracking(StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_FLYBY, data.dwObjectID, ref observerLocation, activateAiView);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnect.ActivateFlybyObserver() simObjectId:#{0}#", data.dwObjectID);
        }

        /// <summary>
        /// Asks once for the FLYBY_OBSERVER_FOR_SIMOBJECT definition on one object. The reply
        /// arrives in OnRecvSimobjectData under whichever request ID is passed in, so that ID picks
        /// the case that handles it.
        /// </summary>
        protected override void RequestAiVectorsForFlyby(uint simObjectId, StbSimConnect.DATA_REQUESTS requestType)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< SimConnect.RequestAiVectorsForFlyby() dataRequest:{0}, simObjectId:#{1}#", requestType, simObjectId);

            // With period ONCE, flags 0 and a zero origin, interval and limit, SimConnect sends a
            // single reply for the object.
            _simconnect.RequestDataOnSimObject(requestType, StbSimConnect.DATA_DEFINITIONS.FLYBY_OBSERVER_FOR_SIMOBJECT, simObjectId, SIMCONNECT_PERIOD.ONCE, 0, 0, 0, 0);
		}

        protected override void RequestPeriodicSignal()
        {
            // The request uses the 4 Hz ID, whose reply shares the PERIODIC_SIGNAL case, where the
            // time is normalised and forwarded.
            RequestDataOnUserObject_Once(StbSimConnect.DATA_REQUESTS.PERIODIC_SIGNAL_4Hz, StbSimConnect.DATA_DEFINITIONS.SIM_VARS);
        }

        /// <summary>
        /// By-type requests get one callback per object, numbered from 1 by dwentrynumber out of
        /// dwoutof. Per-list exception fields let one failing entry be reported once, at the end,
        /// instead of on every entry. The by-type message is cast to its base
        /// SIMCONNECT_RECV_SIMOBJECT_DATA to read these fields.
        /// </summary>
        private void OnReceiveSimobjectDataByType(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE data)
        {
            //	We handle one or two specific requests separately
            switch ((StbSimConnect.DATA_REQUESTS) ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwRequestID)
            {
                // For example, with five entries where entry 3 throws, the message is stored,
                // entries 4 and 5 are still processed, and the dialogue and exit happen on entry
                // 5. If several entries throw, only the last message is kept.
                case StbSimConnect.DATA_REQUESTS.ALL_AI_AIRCRAFT_DATA:
                {
                    try
                    {
                        //	If this is the first record clear any previous exception string
                        if (((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber == 1) _allAircraftListLastExceptionMsg = null;

                        // The same estArrival increment, day normalisation and Zulu zeroing as
                        // NEW_FLIGHT_CREATED are applied to each list entry.
                        var dataRef = (AI_FIXED_DATA_GROUP) ((object[]) ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwData)[0];
                        dataRef.estArrival += 1;
                        NormaliseDayNumberToFsxFormat(ref dataRef.weekDayL);
                        NormaliseDayNumberToFsxFormat(ref dataRef.weekDayZ);
                        if (this._liveSettings.simTimePresentation == StbSettings.TIME_PRESENTATION.ZULU) dataRef.timeZone = 0;
                        // Entry number and total go with each record so FsAircraftList can tell
                        // where it is in the list.
                        this.FsAircraftList(((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber,
                                            ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwoutof,
                                            ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwObjectID,
                                            dataRef);
                    }
                    catch (Exception ex)
                    {
                        _allAircraftListLastExceptionMsg = ExceptionHandler.FormatException(ex);
                        if (TraceLogEx.traceSwitch.TraceError)
                            TraceLogEx.Write(
                                "SimConnectWrapper.OnReceiveSimobjectDataByType: Exception while processing DATA_REQUESTS.ALL_AI_AIRCRAFT_DATA: RequestID: {0}, DefineID:{1}, ObjectID:{2}, Entry {3} of {4}\nException - {5}",
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwRequestID,
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwDefineID,
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwObjectID,
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber,
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwoutof,
                                _allAircraftListLastExceptionMsg);
                    }

                    //	If the last callback and we had a problem, put up an alert
                    if (((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber == ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwoutof && _allAircraftListLastExceptionMsg != null)
                    {
                        //	Display the exception details
                        Language.ScrollableDialogue(
                            "An exception occurred whilst processing the initial list of flights from the simulator, details are below.  As a result of this error, STB will be closed.\n\n" +
                            _allAircraftListLastExceptionMsg, Language.MsgSeverity.Error, this);

                        // Application.Exit asks all message loops to end and closes the
                        // application's windows, so a failure anywhere in the first flight list
                        // ends the program after the dialogue is dismissed.
                        Application.Exit();
                    }

                    break;
                }
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_AIRCRAFT_LIST:
                {
                    try
                    {
                        //	If this is the first record clear any previous exception string
                        if (((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber == 1) _viewAiListLastExceptionMsg = null;

                        // Only the entry position and object ID are passed on; this request's data
                        // payload is not read.
                        _aiViewer.HandleListCallback(((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber,
                                                     ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwoutof, ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwObjectID);
                    }
                    catch (Exception ex)
                    {
                        _viewAiListLastExceptionMsg = ExceptionHandler.FormatException(ex);
                        if (TraceLogEx.traceSwitch.TraceError)
                            TraceLogEx.Write(
                                "SimConnectWrapper.OnReceiveSimobjectDataByType: Exception while processing DATA_REQUESTS.VIEW_AI_AIRCRAFT_LIST: RequestID: {0}, DefineID:{1}, ObjectID:{2}, Entry {3} of {4}\nException - {5}",
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwRequestID,
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwDefineID,
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwObjectID,
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber,
                                ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwoutof, _viewAiListLastExceptionMsg);
                    }

                    //	If the last callback and we had a problem, put up an alert
                    if (((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber == ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwoutof && _viewAiListLastExceptionMsg != null)
                    {
                        //	Display the exception details
                        Language.ScrollableDialogue(
                            "An exception occurred whilst processing the list of flights from the simulator for View AI, details are below.  As a result of this error, View AI may display the incorrect aircraft.\n\n" +
                            _viewAiListLastExceptionMsg, Language.MsgSeverity.Error, this);
                    }

                    // Unlike the aircraft list, a failure here only shows the dialogue and the
                    // program keeps running.
                    break;
                }
                default:
                    // Any other by-type request ID shows a message box as well as an error trace,
                    // so the problem is visible without tracing turned on.
                    DisplayBoxMessage($"Unrecognized request ID received in OnReceiveSimobjectDataByType(): {((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwRequestID}");

                    if (TraceLogEx.traceSwitch.TraceError)
                        TraceLogEx.Write(
                            "SimConnectWrapper.OnReceiveSimobjectDataByType: Unrecognized request ID: {0}, DefineID:{1}, ObjectID:{2}, Entry {3} of {4} ",
                            ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwRequestID, ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwDefineID, ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwObjectID, ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwentrynumber, ((SIMCONNECT_RECV_SIMOBJECT_DATA) data).dwoutof);
                    break;
            }
        }
        private void OnReceiveAssignedObjectID(SimConnect sender, SIMCONNECT_RECV_ASSIGNED_OBJECT_ID data)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> OnReceiveAssignedObjectID: dwID:{0}, dwObjectID:{1}, dwRequestID:{2}, dwSize:{3}, dwVersion:{4}",
                                 ((SIMCONNECT_RECV) data).dwID, data.dwObjectID, data.dwRequestID, ((SIMCONNECT_RECV) data).dwSize, ((SIMCONNECT_RECV) data).dwVersion);

            // Request IDs either name one of the nine AI view cameras or stand for an aircraft
            // that STB asked to be created.
            StbSimConnect.DATA_REQUESTS requestID = (StbSimConnect.DATA_REQUESTS) data.dwRequestID;

            switch (requestID)
            {
                // Each camera request ID maps to a camera through GetExtendedAiView. The new
                // object's ID must be set on the camera before ActivateAiViewEx, which uses the
                // SimConnect connection to switch the view.
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_FRWD:
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_REAR:
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_TOP:
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_NOSE:
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_TAIL:
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_WIN:
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_WIN:
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_BODY:
                case StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_BODY:
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("OnReceiveAssignedObjectID: {0}", requestID);
                    try
                    {
                        //	Get the associated Camera
                        AICamera aiCam = (AICamera) (object) GetExtendedAiView(requestID);
                        aiCam.SetInstanceId(data.dwObjectID);
                        aiCam.ActivateAiViewEx(_simconnect);
                    }
                    catch (Exception ex)
                    {
                        string exceptionMsg = ExceptionHandler.FormatException(ex);
                        if (TraceLogEx.traceSwitch.TraceError)
                            TraceLogEx.Write(
                                "SimConnectWrapper.OnReceiveSimobjectDataByType: Exception occurred while configuring an Enhanced View AI Camera: Request {0}, RequestID: {1}, ObjectID:{2}\nException - {3}",
                                requestID, data.dwRequestID, data.dwObjectID, exceptionMsg);

                        Language.ScrollableDialogue(
                            "An exception occurred while configuring an Enhanced View AI Camera, details are below.  As a result of this error, the camera may not work correctly.\n\n" +
                            exceptionMsg, Language.MsgSeverity.Error, this);
                    }

                    break;
                }
                // Every request ID other than the camera ones is taken to be an aircraft that STB
                // asked to create, and the raw request ID is passed through to
                // FsNewAICreatedByStb.
                default:
                {
                    try
                    {
                        this.FsNewAICreatedByStb(data.dwRequestID, data.dwObjectID);
                    }
                    catch (Exception ex)
                    {
                        string exceptionMsg = ExceptionHandler.FormatException(ex);
                        if (TraceLogEx.traceSwitch.TraceError)
                            TraceLogEx.Write(
                                "SimConnectWrapper.OnReceiveSimobjectDataByType: Exception occurred while configuring a new AI aircraft created by STB: Request {0}, RequestID: {1}, ObjectID:{2}\nException - {3}",
                                requestID, data.dwRequestID, data.dwObjectID, exceptionMsg);

                        // Failures here and in the camera case are shown in a dialogue but do not
                        // stop the program.
                        Language.ScrollableDialogue(
                            "An exception occurred while configuring a new AI aircraft created by STB, details are below.  As a result of this error, the new aircraft may not be listed correctly on the board.\n\n" +
                            exceptionMsg, Language.MsgSeverity.Error, this);
                    }
                    break;
                }
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< OnReceiveAssignedObjectID");
        }

        private void SimConnect_OnRecvSystemState(SimConnect sender, SIMCONNECT_RECV_SYSTEM_STATE data)
        {
            // Enum.ToObject does not check the value, so an integer with no matching member is
            // still stored as a SIMULATOR_RUN_STATE.
            _simRunState = (StbSimConnect.SIMULATOR_RUN_STATE) Enum.ToObject(typeof(StbSimConnect.SIMULATOR_RUN_STATE), data.dwInteger);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect_OnRecvSystemState: Simulatoir state {0} ", _simState);
        }
        private void SimConnect_OnRecvTrafficSettings(SimConnect sender, SIMCONNECT_RECV_TRAFFIC_SETTINGS traffic)
        {
            // The density text is only built when verbose tracing is on, so the StringBuilder
            // costs nothing otherwise.
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("Airline:");
                buffer.Append(traffic.uAirlineDensity);
                buffer.Append(",GA:");
                buffer.Append(traffic.uGADensity);
                buffer.Append(",Airport Vehicles:");
                buffer.Append(traffic.eAirportVehicleDensity);
                buffer.Append(",Road Traffic:");
                buffer.Append(traffic.uRoadTrafficDensity);
                buffer.Append(",Leisure Boats:");
                buffer.Append(traffic.uLeisureBoatDensity);
                buffer.Append(",Ships:");
                buffer.Append(traffic.uShipsAndFerriesDensity);
                TraceLogEx.Write("SimConnect_OnRevcTrafficSettings: " + buffer.ToString());
            }

            // Only the airline and GA densities are passed to the base class; the vehicle, road,
            // boat and ship densities are only logged.
            base.TrafficSettings_SimCallback(traffic.uAirlineDensity, traffic.uGADensity);
        }
        #endregion
    }
}
