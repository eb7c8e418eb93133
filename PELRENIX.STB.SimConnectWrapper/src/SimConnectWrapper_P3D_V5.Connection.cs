/*
 * Connects the STB client to Prepar3D V5 through the managed SimConnect API and turns the client's
 * abstract requests into SimConnect calls. MakeFsConnection opens the link and gives SimConnect
 * this window's handle and a private message id. SimConnect posts that message whenever data is
 * waiting, and DefWndProc answers it by calling ReceiveMessage, so replies are processed on the
 * window's thread. The request methods each make one SimConnect call tagged with a request id, and
 * the reply carries that id back. The _simconnect field is the shared link: MakeFsConnection sets
 * it, CloseSimConnect clears it, and the request methods need it set, so they belong between a
 * successful connect and the next close.
 */
using PELRENIX.STB.Client;
using static PELRENIX.STB.Utilities.FlightIdRange;
using PELRENIX.STB.Messages;
using LockheedMartin.Prepar3D.SimConnect;
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace PELRENIX.STB.SimConnectWrapper
{
    #region Class SimConnectWrapper_P3D_V5

    /*! \brief A derived class to use Prepar3D V5 with STB via SimConnect
     */

    public sealed partial class SimConnectWrapper_P3D_V5 : STBClient
    {
        #region SimConnectWrapper overridden methods

        // User-defined win32 event
        private const int WM_USER_SIMCONNECT = 0x402;

        private const String LEGACY_AI_CAMERA_TITLE = "AI Planes";

        private ObserverFlybyTracker _obsFlybyTracker;

        /// <summary>
        /// Maps a SimConnect data request id to an IViewAiEx view.
        /// </summary>
        private Dictionary<StbSimConnect.DATA_REQUESTS, IViewAiEx> _extendedAiViews;

        /// <summary>
        /// The single live SimConnect instance, or null when there is no link. DefWndProc checks it
        /// for null, but every request method dereferences it directly.
        /// </summary>
        private SimConnect _simconnect = null;

        private String _allAircraftListLastExceptionMsg = null;

        private String _viewAiListLastExceptionMsg = null;

        public SimConnectWrapper_P3D_V5()
        {
        }

        /// <summary>
        /// This attribute lets the .NET Framework deliver AccessViolationException to the catch
        /// block below instead of ending the process.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void DefWndProc(ref System.Windows.Forms.Message m)
        {
            // Only the SimConnect notification message is consumed here; every other message falls
            // through to the base window procedure at the else branch.
            if (m.Msg == WM_USER_SIMCONNECT)
            {
                try
                {
                    if (_simconnect != null)
                    {
                        // ReceiveMessage lets the managed SimConnect object process its queued
                        // messages and raise the matching events, so all simulator replies enter
                        // the program from this call.
                        _simconnect.ReceiveMessage();
                    }
                }
                catch (System.AccessViolationException e)
                {
                    // An access violation is swallowed in both branches: while disconnected the
                    // user also gets a message box, while connected it is only traced, and
                    // processing goes on with the next notification.
                    if (_fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED)
                    {
                        // Toss this exception away. It can happen if FS hasn't fully closed and SimConnect.dll in the main thread gets accessed.
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.DefWndProc: Caught SystemAccessViolation Exception while disconnected. Details:" + e);
                        DisplayBoxMessage("SimConnect exception '" + e.Message + "' occurred while disconnected from simulator.");
                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.DefWndProc: Caught SystemAccessViolation Exception:" + e);
                    }
                }
                catch (COMException e)
                {
                    // A COMException is tolerated only while disconnected; with a live link it is
                    // traced and rethrown at the else branch.
                    if (_fsConnectionState == StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.DefWndProc: Caught ComException while disconnected. Details:" + e);
                        DisplayBoxMessage("SimConnect exception '" + e.Message + "' occurred while disconnected from simulator.");

                    }
                    else
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.DefWndProc: Caught Exception:" + e);
                        throw; // Bomb out! Something's not right.
                    }
                }
                catch (Exception e)
                {
                    // Any other exception type is always rethrown. This clause must stay after the
                    // two specific ones, since C# rejects a general catch placed before a more
                    // specific one.
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.DefWndProc: Caught Exception:" + e);
                    throw; // Bomb out! Something's not right.
                }
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        /// <summary>
        /// dispose false drops the reference without calling Dispose, for callers that must not
        /// release the native handle. In both cases the field ends up null, so the next
        /// MakeFsConnection builds a fresh instance.
        /// </summary>
        protected override void CloseSimConnect(Boolean dispose)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectWrapper.CloseSimConnect()");

            if (_simconnect != null)
            {
                if (dispose)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CloseSimConnect(): Disposing of SimConnect.");
                    _simconnect.Dispose();
                }
                _simconnect = null;
            }

            // Cleared even when there was no SimConnect instance, so the user aircraft id never
            // outlives a close.
            UserAircraft.simObjectId = null;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectWrapper.CloseSimConnect()");
        }

        /// <summary>
        /// Asks once for the user aircraft's SIM_VARS block under FLIGHT_SIM_FOR_SAVE. The reply
        /// comes back through ReceiveMessage and is told apart from other replies only by that
        /// request id.
        /// </summary>
        protected override void RequestFsTimeSimStart()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("_simconnect.RequestDataOnSimObject(" +
                "DATA_REQUESTS.FLIGHT_SIM_FOR_SAVE, " +
                "StbSimConnect.DATA_DEFINITIONS.SIM_VARS, " +
                "SimConnect.SIMCONNECT_OBJECT_ID_USER, " +
                "SIMCONNECT_PERIOD.ONCE, " +
                "SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, " +
                "0, 0, 0)");

            // The three trailing zeros are origin, interval and limit; with PERIOD.ONCE the data
            // is sent one time, so a fresh value needs a new call.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.FLIGHT_SIM_FOR_SAVE,
                StbSimConnect.DATA_DEFINITIONS.SIM_VARS,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override StbSimConnect.SIMCONNECT_CONNECT_RESULT MakeFsConnection()
        {
            StbSimConnect.SIMCONNECT_CONNECT_RESULT connectResult = StbSimConnect.SIMCONNECT_CONNECT_RESULT.CONNECTED_SUCCESSFULLY;
            // A fresh open reports CONNECTED_SUCCESSFULLY, so the caller goes on to set the link up;
            // a second Connect while a link already exists reports ALREADY_CONNECTED and keeps the
            // existing instance.
            if (_simconnect == null) // the code below can be called multiple times (when user presses Connect), so protect against multiple instance creation
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("Making a new FS Connection.");
                
                try
                {
                    // Application.ProductName becomes the client name shown to the simulator, and
                    // Handle plus WM_USER_SIMCONNECT tell SimConnect where to post notifications.
                    // The null event handle and config index 0 leave those options at their
                    // defaults.
                    _simconnect = new SimConnect(Application.ProductName, Handle, WM_USER_SIMCONNECT, null, 0);
                }
                catch (COMException e)
                {
                    // _simconnect stays null after a failed open, so the next Connect press tries
                    // again. Exceptions other than COMException are not caught here and reach the
                    // caller.
                    connectResult = StbSimConnect.SIMCONNECT_CONNECT_RESULT.EXCEPTION;

                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FS Open Connection Exception {0}", e.Message);
                }
            }
            else
            {
                connectResult = StbSimConnect.SIMCONNECT_CONNECT_RESULT.ALREADY_CONNECTED;
            }

            return connectResult;
        }

        private String GetFlightPlan(String path)
        {
            // Keeps the last two path segments, the folder and the file, so
            // "C:\Sim\Plans\KJFK.pln" gives "Plans\KJFK.pln" (the separator is the platform's, as
            // FlightPlanner.FormatFlightPlanPath builds the path). The path needs at least one
            // separator: with none, the first search returns -1 and the second search starts
            // before the string and throws. With exactly one, the second search returns -1 and the
            // whole path is kept.
            int indexFirstBackSlash = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
            int indexLastBackSlash = path.LastIndexOf(System.IO.Path.DirectorySeparatorChar, indexFirstBackSlash - 1);
            string flightPlan = path.Substring(indexLastBackSlash + 1);

            return flightPlan;
        }

        /// <summary>
        /// Passes only the shortened folder-and-file path from GetFlightPlan. LOAD_FLIGHT_PLAN is
        /// the request id, so any reply about this call can be matched back to it.
        /// </summary>
        protected override void LoadFsAiFlightPlan(UInt32 fsObjectId, String flightPlanFile)
        {
            String fltPlan = GetFlightPlan(flightPlanFile);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.AISetAircraftFlightPlan(ObjectID:#{0}#, FlightPlanFile:{1}, DATA_REQUESTS.LOAD_FLIGHT_PLAN)", fsObjectId, fltPlan);
            _simconnect.AISetAircraftFlightPlan(fsObjectId, fltPlan, StbSimConnect.DATA_REQUESTS.LOAD_FLIGHT_PLAN);
        }

        protected override void CreateFsParkedAi(STB_CREATED_AI requestId, String title, String registration, String airportCode)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.AICreateParkedATCAircraft(title:{0}, registration:{1}, airportCode:{2}, requestID:{3})", title, registration, airportCode, requestId);
            // requestId is sent as the SimConnect request id; when the simulator creates the
            // aircraft it reports the new object id tagged with this id, which links the created
            // aircraft to this call.
            _simconnect.AICreateParkedATCAircraft(title, registration, airportCode, requestId);
        }

        /// <summary>
        /// Like LoadFsAiFlightPlan, the flight plan path is shortened by GetFlightPlan before it is
        /// handed to SimConnect.
        /// </summary>
        protected override void CreateAirbourneAI(STB_CREATED_AI requestId, String title, String registration, Int32 flightNumber, String flightPlanPath, double flightPlanPosition)
        {
            String fltPlan = GetFlightPlan(flightPlanPath);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.AICreateEnrouteATCAircraft(title:{0}, registration:{1}, flightNumber:{2}, flightPlanPath:{3}, flightPlanPosition {4}, requestID:{5}",
                title, registration, flightNumber, fltPlan, flightPlanPosition, requestId);

            // The false argument is the touch-and-go flag, so the new aircraft is created without
            // touch-and-go landings. flightPlanPosition is passed through unchanged as the
            // starting point along the plan.
            _simconnect.AICreateEnrouteATCAircraft(title, registration, flightNumber, fltPlan, flightPlanPosition, false, requestId);
        }

        protected override void ReleaseFsAiControl(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.AIReleaseControl(fsObjectId:#{0}#, StbSimConnect.SYSTEM_EVENTS.RELEASE_ATC_CONTROL)", fsObjectId);
            // AIReleaseControl removes simulator AI control from the object so a SimConnect client
            // can move it; RELEASE_ATC_CONTROL serves as the request id of the call.
            _simconnect.AIReleaseControl(fsObjectId, StbSimConnect.SYSTEM_EVENTS.RELEASE_ATC_CONTROL);
        }

        protected override void RequestFsAiChaseVector(UInt32 fsObjectId)
        {
            // Requests a single SIMPLE_AIRCRAFT_VECTOR snapshot of the given AI object under
            // PERIODIC_CHASE_SECONDARY_DATA. Periodic behaviour, if any, comes from calling this
            // again.
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.PERIODIC_CHASE_SECONDARY_DATA, StbSimConnect.DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.PERIODIC_CHASE_SECONDARY_DATA,
                StbSimConnect.DATA_DEFINITIONS.SIMPLE_AIRCRAFT_VECTOR,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override void RequestFollowAiVector(UInt32 fsObjectId, UInt32 repeatPeriod)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.PERIODIC_FOLLOW_SECONDARY_DATA, StbSimConnect.DATA_DEFINITIONS.COORDINATES_HEADING, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, repeatPeriod:{1}, 0)", fsObjectId, repeatPeriod);
            // Unlike the other object requests, this one repeats: PERIOD.SECOND with interval
            // repeatPeriod skips that many seconds between sends, so repeatPeriod 0 sends every
            // second and 4 sends every fifth second. Limit 0 means it keeps sending until the
            // request is replaced or stopped.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.PERIODIC_FOLLOW_SECONDARY_DATA,
                StbSimConnect.DATA_DEFINITIONS.COORDINATES_HEADING,
                fsObjectId,
                SIMCONNECT_PERIOD.SECOND,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, repeatPeriod, 0);
        }

        protected override void RequestFsAiStateDataForExternal(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.ALL_AI_AIRCRAFT_PLAN_FOR_SAVE, StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);
            // AI_FIXED_DATA_GROUP is also requested by RequestDataForNewAircraft and
            // RequestFsAiNextSchedule; the three replies carry the same data and differ only in
            // request id, which decides how each is handled.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.ALL_AI_AIRCRAFT_PLAN_FOR_SAVE,
                StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,                 
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,                 
                0, 0, 0);
        }

        protected override void RequestFsCrashDetectionState()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.CRASH_DETECTION_ENABLED, StbSimConnect.DATA_DEFINITIONS.CRASH_DETECTION, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0");
            // Reads the user aircraft's crash detection setting once; SIMCONNECT_OBJECT_ID_USER
            // always addresses the user's own aircraft rather than an AI object.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.CRASH_DETECTION_ENABLED,
                StbSimConnect.DATA_DEFINITIONS.CRASH_DETECTION,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override void RequestFsUserSlewStateForChaseAi()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("RequestDataOnSimObject(SLEW_STATE_FOR_CHASE_AI, SLEW_ACTIVE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // Reads the user aircraft's slew state once, tagged SLEW_ON_OFF_CHASE so its reply is
            // handled by the chase logic.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.SLEW_ON_OFF_CHASE,
                StbSimConnect.DATA_DEFINITIONS.SLEW_ACTIVE,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override void RequestFsAiArrivalGate(UInt32 fsObjectId, Boolean isFinal)
        {
            // Both choices use the same PARKING definition; only the request id differs. So
            // isFinal true gives FS_ARRIVAL_FINAL_PARKING and false gives ARRIVAL_GATE, and the
            // reply handler picks its path from that id.
            StbSimConnect.DATA_REQUESTS dataRequestType = (isFinal ? StbSimConnect.DATA_REQUESTS.FS_ARRIVAL_FINAL_PARKING : StbSimConnect.DATA_REQUESTS.ARRIVAL_GATE);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject({0}, " +
                "StbSimConnect.DATA_DEFINITIONS.PARKING, " +
                "fsObjectId:#{1}#, " +
                "SIMCONNECT_PERIOD.ONCE, " +
                "SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, " +
                "0, 0, 0)", dataRequestType.ToString(), fsObjectId);
            _simconnect.RequestDataOnSimObject(
                dataRequestType,
                StbSimConnect.DATA_DEFINITIONS.PARKING,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override void RequestFsAiDepartureGate(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.DEPARTURE_GATE, StbSimConnect.DATA_DEFINITIONS.PARKING, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);
            // Same PARKING definition as the arrival requests, told apart by the DEPARTURE_GATE
            // request id.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.DEPARTURE_GATE,
                StbSimConnect.DATA_DEFINITIONS.PARKING,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override void RequestFsAiArrivalRunway(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.ARRIVAL_RUNWAY, StbSimConnect.DATA_DEFINITIONS.RUNWAY, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);
            // Arrival and departure runway requests share the RUNWAY definition; ARRIVAL_RUNWAY
            // versus DEPARTURE_RUNWAY is the only thing that separates their replies.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.ARRIVAL_RUNWAY,
                StbSimConnect.DATA_DEFINITIONS.RUNWAY,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override void RequestFsAiDepartureRunway(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.DEPARTURE_RUNWAY, StbSimConnect.DATA_DEFINITIONS.RUNWAY, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.DEPARTURE_RUNWAY,
                StbSimConnect.DATA_DEFINITIONS.RUNWAY,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override void RequestFsAiFlightNumber(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.BGL_FLIGHT_STRING, StbSimConnect.DATA_DEFINITIONS.FLIGHT_NUMBER, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);
            // Reads the flight number of one AI object once under BGL_FLIGHT_STRING.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.BGL_FLIGHT_STRING,
                StbSimConnect.DATA_DEFINITIONS.FLIGHT_NUMBER,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,
                0, 0, 0);
        }

        protected override void RequestDataForNewAircraft(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.RequestDataForNewAircraft: SimConnect.RequestDataOnSimObject(DATA_REQUESTS.NEW_FLIGHT_CREATED, DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, fsObjectId:#{0}#)", fsObjectId);
            // Requests the fixed AI data for a newly seen object once; the NEW_FLIGHT_CREATED id
            // sends the reply down the new-aircraft path.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.NEW_FLIGHT_CREATED, 
                StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,                
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,                
                0, 0, 0);
        }

        protected override void RequestFsAiNextSchedule(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(StbSimConnect.DATA_REQUESTS.FS_DATE_TIME_FLAGS, StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);
            // Same one-off AI_FIXED_DATA_GROUP read as RequestDataForNewAircraft, but tagged
            // FS_DATE_TIME_FLAGS so the reply is used for scheduling.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.FS_DATE_TIME_FLAGS,
                StbSimConnect.DATA_DEFINITIONS.AI_FIXED_DATA_GROUP,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE, 
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 
                0, 0, 0);
        }

        protected override void RequestFsStbFlightArrivalGate(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(DATA_REQUESTS.MTB_FLIGHT_ARRIVAL_GATE, DATA_DEFINITIONS.PARKING, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);

            // Reads the object's parking data once and tags the reply ALL_AI_GATE_DATA.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.ALL_AI_GATE_DATA,
                StbSimConnect.DATA_DEFINITIONS.PARKING,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,                
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,                
                0, 0, 0);
        }

        protected override void RequestFsCoordinatesForAiDeletion(UInt32 fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(DATA_REQUESTS.MTB_FLIGHT_ARRIVAL_GATE, DATA_DEFINITIONS.PARKING, fsObjectId:#{0}#, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)", fsObjectId);

            // Reads position, altitude and heading of the object once; the FS_REMOVE_AI_OBJECT
            // request id marks the reply as part of removing that AI.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.FS_REMOVE_AI_OBJECT,
                StbSimConnect.DATA_DEFINITIONS.COORDINATES_ALTITUDE_HEADING,
                fsObjectId,
                SIMCONNECT_PERIOD.ONCE,  
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,                
                0, 0, 0);
        }

        protected override void RequestFsUserCom1DataForListenAi()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(BEGIN_LISTEN_AI, COM1_ACTIVE_FREQUENCY_STATIC, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // Reads the user aircraft's active COM1 frequency once, tagged LISTEN_AI_NOW.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.LISTEN_AI_NOW,
                StbSimConnect.DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_STATIC,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,                
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,                
                0, 0, 0);
        }

        protected override void RequestFsUserVectorForChaseAi()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(CHASE_USER_AIRCRAFT_VECTOR, COMPLEX_AIRCRAFT_VECTOR, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // One snapshot of the user aircraft's COMPLEX_AIRCRAFT_VECTOR for the chase view,
            // paired with the AI snapshot from RequestFsAiChaseVector.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.PERIODIC_CHASE_USER_DATA,
                StbSimConnect.DATA_DEFINITIONS.COMPLEX_AIRCRAFT_VECTOR,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,                
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,                
                0, 0, 0);
        }
        
        protected override void RequestFsUserPositionForFollowAi()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(FOLLOW_AI_USER_POSITION, COORDINATES_ALTITUDE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // One read of the user aircraft's position and altitude for the follow view, tagged
            // PERIODIC_FOLLOW_USER_DATA.
            _simconnect.RequestDataOnSimObject(
                StbSimConnect.DATA_REQUESTS.PERIODIC_FOLLOW_USER_DATA,
                StbSimConnect.DATA_DEFINITIONS.COORDINATES_ALTITUDE,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,                
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT,                
                0, 0, 0);
        }

        protected override void RequestFsAiUpdates(UInt32 fsObjectId)
        {
            // The request id is the object id itself, cast with Enum.ToObject, which accepts any
            // number even when it is no named member. Each aircraft therefore gets its own request
            // id, and a reply's id names the aircraft it describes; object 42 yields request id
            // 42.
            AI_AIRCRAFT_STATE_UPDATE dataRequestType = (AI_AIRCRAFT_STATE_UPDATE)Enum.ToObject(typeof(AI_AIRCRAFT_STATE_UPDATE), fsObjectId);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("RequestFsAiUpdates(): RequestDataOnSimObject(dataRequest:{0}, DATA_DEFINITIONS.AI_EVENT_DATA_GROUP, fsObjectId:#{1}#, SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)", dataRequestType, fsObjectId);

            // PERIOD.SECOND with flag CHANGED checks every second but sends data only when a value
            // in AI_EVENT_DATA_GROUP has changed, and limit 0 keeps the request running until it
            // is replaced or stopped.
            _simconnect.RequestDataOnSimObject(
                dataRequestType,
                StbSimConnect.DATA_DEFINITIONS.AI_EVENT_DATA_GROUP,
                fsObjectId,
                SIMCONNECT_PERIOD.SECOND,                
                SIMCONNECT_DATA_REQUEST_FLAG.CHANGED,                
                0, 0, 0);
        }

        #endregion
    };  // class SimConnectWrapper_P3D_V5

    #endregion Class SimConnectWrapper_P3D_V5
}   // namespace PELRENIX.STB.SimConnectWrapper
