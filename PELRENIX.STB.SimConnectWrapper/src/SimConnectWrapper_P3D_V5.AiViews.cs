/*
 * Implements the Prepar3D v5 side of the client's simulator calls: one-shot or
 * once-per-second-on-change data requests about the user aircraft, AI removal, view changes, and a
 * registry of extended AI views. DefineExtendedAiViews fills _extendedAiViews, keyed by request
 * id, with AICamera and StbObserver entries, and the lookup, listing and creation methods below
 * read that dictionary, so it must run first. CreateExtendedAiViewsInSim then creates each view in
 * the simulator over the shared _simconnect connection, leaving observers out when _liveSettings
 * disables them. Observer tracking positions, resets and attaches an observer, and zoom replies
 * come back through SimConnect_OnRecvObserverData.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using PELRENIX.STB.Client;
using static PELRENIX.STB.Client.StbSimConnect;
using PELRENIX.STB.Messages;
using System.Windows.Forms;
using PELRENIX.STB.Utilities;
using LockheedMartin.Prepar3D.SimConnect;

namespace PELRENIX.STB.SimConnectWrapper
{
    public sealed partial class SimConnectWrapper_P3D_V5 : STBClient
    {

        #region  Overrrides

        /// <summary>
        /// Asks the simulator to remove the AI object with this id; the second argument is the
        /// request id SimConnect attaches to any reply or error for this call.
        /// </summary>
        protected override void DeleteFsStbManagedAi(uint fsObjectId)
        {
            _simconnect.AIRemoveObject(fsObjectId, SYSTEM_EVENTS.SIM_STOP);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("DeleteFsStbManagedAi: Deleting #{0}#.", fsObjectId);

        }

        protected override void RequestFsTimeForUserSchedule()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(USER_SCHEDULE_TIME, USER_SCHEDULE_TIME, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // One-shot read of the USER_SCHEDULE_TIME definition from the user aircraft; the reply
            // carries USER_SCHEDULE_UPDATE as its request id, which is how the receiving handler
            // tells it apart from other user data.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_SCHEDULE_UPDATE, DATA_DEFINITIONS.USER_SCHEDULE_TIME, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                        SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

        }


        protected override void RequestFsFirstUserState()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(USER_FS_STATE_FIRST, USER_FS_STATE_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // One-shot read of the USER_FS_STATE_UPDATE definition, tagged
            // USER_STATIC_PARAMETERS_FOR_SAVE so its reply is separated from the other requests
            // that use the same user object.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_STATIC_PARAMETERS_FOR_SAVE, DATA_DEFINITIONS.USER_FS_STATE_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

        }


        protected override void RequestFsUserRadio()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(COM1_FREQUENCY, COM1_ACTIVE_FREQUENCY_STATIC, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // One-shot read of the COM1 active frequency definition, tagged COM_FREQ_485.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.COM_FREQ_485, DATA_DEFINITIONS.COM1_ACTIVE_FREQUENCY_STATIC, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

        }

        protected override void RequestFsFirstUserVector()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(USER_AIRCRAFT_VECTOR_FIRST, USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // First vector read uses its own request id, USER_DYNAMIC_VECTOR_DATA, so it can be
            // told apart from the update and sim-start requests that read the same definition.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_DYNAMIC_VECTOR_DATA, DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                        SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

        }

        /// <summary>
        /// Both branches read the same definition under the same request id and differ only in
        /// period and flag.
        /// </summary>
        protected override void RequestFsUserVector(bool withUpdates)
        {

            if (withUpdates)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(USER_AIRCRAFT_VECTOR_UPDATES, USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.SECONDS, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0)");
                // SECOND with CHANGED makes the simulator send at most one reply per second, and
                // only when the data differs from the last reply sent.
                _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_DYNAMIC_VECTOR_DATA_NOT_FOR_SAVE, DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                             SIMCONNECT_PERIOD.SECOND, SIMCONNECT_DATA_REQUEST_FLAG.CHANGED, 0, 0, 0);
            }

            else
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(USER_AIRCRAFT_VECTOR_UPDATES, USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
                _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_DYNAMIC_VECTOR_DATA_NOT_FOR_SAVE, DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                             SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
            }

        }


        protected override void RequestFsUserVectorSimStart()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(USER_AIRCRAFT_VECTOR_SIMSTART, USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // Same definition as the other vector requests, but tagged
            // USER_DYNAMIC_VECTOR_DATA_SIM_START so the reply is handled as the sim-start case.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_DYNAMIC_VECTOR_DATA_SIM_START, DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                        SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);

        }

        protected override void RequestFsUserDescription()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnect.RequestDataOnSimObject(.USER_AIRCRAFT_DATA_UPDATES, USER_AIRCRAFT_DESCRIPTION_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");
            // One-shot read of the user aircraft description definition, tagged
            // USER_DESCRIPTION_UPDATE.
            _simconnect.RequestDataOnSimObject(DATA_REQUESTS.USER_DESCRIPTION_UPDATE, DATA_DEFINITIONS.USER_AIRCRAFT_DESCRIPTION_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER,
                                        SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }


        /// <summary>
        /// Writes the entry assembly name, the runtime type of this client and the application's
        /// product name and version at Info level, so the log shows which concrete client type is
        /// running.
        /// </summary>
        protected override void TestSubClass()
        {

            if (TraceLogEx.traceSwitch.TraceInfo)
            {
                TraceLogEx.Write("TestSubClass: {0} ({1}), {2} ({3})", Assembly.GetEntryAssembly().GetName().Name,
                           this.GetType(), Application.ProductName, Application.ProductVersion);
            }
        }


        protected override void ActivateLegacyAiCamera()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< SimConnect.ActivateLegacyAiCamera()");
            // Switches the simulator view to the one whose title is LEGACY_AI_CAMERA_TITLE.
            _simconnect.ChangeView(LEGACY_AI_CAMERA_TITLE);
        }

        protected override void CycleViewForward()
        {
            // GROUPID_IS_PRIORITY makes SimConnect read GROUP.DEFAULT as a priority rather than as
            // a notification group id; the event data value is 0.
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.AXIS_PAN_SET, 0, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        protected override void CycleViewBackwards()
        {
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.AXIS_PAN_DECREASE_SET, 0, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }



        protected override void RequestViewAiList()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< SimConnectWrapper.RequestViewAiList()");
            // Asks for every aircraft within 200000 metres (200 km) of the user; each one found
            // comes back as a separate reply tagged VIEW_AI_AIRCRAFT_LIST carrying the
            // USER_AI_VIEW_TITLE definition.
            _simconnect.RequestDataOnSimObjectType(DATA_REQUESTS.VIEW_AI_AIRCRAFT_LIST, DATA_DEFINITIONS.USER_AI_VIEW_TITLE, 200000, SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT);
        }

        #endregion


        #region Privates 

        /// <summary>
        /// Changes the caller's variable in place through ref, e.g. 1 becomes 0 and 365 becomes
        /// 364; there is no range check, so 0 would become -1.
        /// </summary>
        private void NormaliseDayNumberToFsxFormat(ref int dayNumber)
        {
            //P3D users day 1-365, while FSX uses 0-364,
            //this method normalises the P3D day count to FSX style
            dayNumber = dayNumber - 1;
        }


        protected override void RequestSimTrafficSettings()
        {
            // The traffic settings reply arrives tagged REQUEST_SIMULATOR_TRAFFIC_SETTINGS.
            _simconnect.RequestTrafficSettings(DATA_REQUESTS.REQUEST_SIMULATOR_TRAFFIC_SETTINGS);
        }

        protected override void KillAI(uint fsobjectid)
        {
            // Control of the AI object is released before it is removed; both calls use KILL_AI as
            // the request id.
            _simconnect.AIReleaseControlEx(fsobjectid, DATA_REQUESTS.KILL_AI, true);
            _simconnect.AIRemoveObject(fsobjectid, DATA_REQUESTS.KILL_AI);
        }

        /// <summary>
        /// Returns null when no view is registered under the id; otherwise returns the label that
        /// view was built with.
        /// </summary>
        protected override string GetExtendedAiViewUiText(DATA_REQUESTS AiViewExId)
        {
            IViewAiEx aiViewEx = GetExtendedAiView(AiViewExId);
            if (aiViewEx == null) return null;

            string text = aiViewEx.GetUIText();
            return text;
        }



        /// <summary>
        /// Plain dictionary lookup returning null when the id is absent; _extendedAiViews must
        /// already have been built by DefineExtendedAiViews.
        /// </summary>
        private IViewAiEx GetExtendedAiView(DATA_REQUESTS viewAiExId)
        {

            IViewAiEx extendedAiView;
            if (_extendedAiViews.TryGetValue(viewAiExId, out extendedAiView))
            {
                return extendedAiView;
            }

            return null;
        }

        /// <summary>
        /// Linear scan that only considers AICamera entries, so observer labels never match; the
        /// comparison is exact and case-sensitive. It returns the matching camera's GetObserverId
        /// value, or REQUEST_NONE when no camera has that label.
        /// </summary>
        protected override DATA_REQUESTS GetExtendedAiViewId(string viewAiExName)
        {
            foreach (KeyValuePair<DATA_REQUESTS, IViewAiEx> k in _extendedAiViews)
            {
                if (k.Value is AICamera && k.Value.GetUIText() == viewAiExName)
                    return k.Value.GetObserverId();
            }

            return DATA_REQUESTS.REQUEST_NONE;

        }

        /// <summary>
        /// cameraId must be a key added by DefineExtendedAiViews, because the looked-up view is
        /// used directly to attach the camera to the AI object.
        /// </summary>
        protected override void CreateAiCameraInstance(DATA_REQUESTS cameraId, uint fsObjectId)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectWrapper.CreateAiCameraInstance cameraId:{0}, fsObjectId:{1}", cameraId, fsObjectId);
            IViewAiEx extendedAi = GetExtendedAiView(cameraId);
            extendedAi.CreateAiViewEx(fsObjectId, _simconnect);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectWrapper.CreateAiCameraInstance");
        }
        /// <summary>
        /// Builds the position from the caller's coordinates; latitude and longitude are passed on
        /// unchanged.
        /// </summary>
        protected override void ConfigureObserverTracking(DATA_REQUESTS observerId, uint fsObjectId, double latitude, double longitude, double altitude, bool activateInMainView)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectWrapper.ConfigureObserverTracking observerId:{0}, fsObjectId:{1}", observerId, fsObjectId);

            SIMCONNECT_DATA_LATLONALT position;
            position = new SIMCONNECT_DATA_LATLONALT();
            position.Latitude = latitude;
            position.Longitude = longitude;
            // Feet to metres: e.g. 1000 ft gives 304.8 m.
            position.Altitude = altitude * 0.3048;
            ConfigureObserverTracking(observerId, fsObjectId, ref position, activateInMainView);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectWrapper.ConfigureObserverTracking");

        }


        /// <summary>
        /// observerId must map to an StbObserver entry, because the lookup result is cast to
        /// StbObserver. The position is set through a static call, then the field of view is
        /// restored and the observer is attached to the AI object. After that the view is
        /// optionally activated, and any active AI camera is deleted.
        /// </summary>
        private void ConfigureObserverTracking(DATA_REQUESTS observerId, uint fsObjectId, ref SIMCONNECT_DATA_LATLONALT position, bool activate)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectWrapper.ConfigureObserverTracking observerId:{0}, fsObjectId:#{1}#", observerId, fsObjectId);

            // first need to find the STBObserver instance
            StbObserver stbObserver = (StbObserver)this.GetExtendedAiView(observerId);
            // need to set position of Observer
            StbObserver.SetSimObserverPosition(this._simconnect, ref position);
            // need to restore the FOV of the Observer
            stbObserver.SetSimDefaultObserverFOV(this._simconnect);
            // finally need to activate the AI VIEW EX
            stbObserver.CreateAiViewEx(fsObjectId, this._simconnect);
            // When activate is false the observer is attached to the AI but the current view is
            // left as it is.
            if (activate) stbObserver.ActivateAiViewEx(_simconnect);

            // if the AI CAMERA is active - delete it
            AICamera.DeleteActiveCamera(_simconnect);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectWrapper.ConfigureObserverTracking");
        }

        /// <summary>
        /// Removes the active AI camera and then the observer, both through static members, so no
        /// instance lookup in _extendedAiViews is needed.
        /// </summary>
        protected override void DeleteActiveViewAiEx(bool isApiClosing)
        {
            AICamera.DeleteActiveCamera(_simconnect);
            StbObserver.DeleteObserver();
        }


        /// <summary>
        /// Appends the label of each AICamera entry to the caller's list; observers are left out
        /// and the list is not cleared first, so calling twice on one list adds each label twice.
        /// </summary>
        protected override void GetViewAiExCameraNames(List<string> cameraNames)
        {
            foreach (KeyValuePair<DATA_REQUESTS, IViewAiEx> k in _extendedAiViews)
            {
                if (k.Value is AICamera) cameraNames.Add(k.Value.GetUIText());
            }

        }


        /// <summary>
        /// Replaces any earlier registry with a new dictionary holding nine AICamera and four
        /// StbObserver entries. Dictionary.Add throws on a repeated key, so each request id may be
        /// registered only once.
        /// </summary>
        protected override void DefineExtendedAiViews()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectWrapper.DefineExtendedAiViews");
        
            _extendedAiViews = new Dictionary<DATA_REQUESTS, IViewAiEx>();

            // camera from the nose forward
            AICamera aiForward = new AICamera("AI Forward View", DATA_REQUESTS.VIEW_AI_EX_AI_FRWD,"STB AI FORWARD CAMERA",
                                                0, 0, 24, 0, 0, 0);
            // The key is the same id given to the constructor, so GetExtendedAiView with that id
            // returns this camera.
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_FRWD, aiForward);


            // camera from the tail pointing back 
            AICamera aiRear = new AICamera("AI Rear View", DATA_REQUESTS.VIEW_AI_EX_AI_REAR, "STB AI REAR CAMERA",
                                                 0, 0, -75, 0, 0, 180);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_REAR, aiRear);


            // Top camera 
            AICamera aiTop = new AICamera("AI Top Down View", DATA_REQUESTS.VIEW_AI_EX_AI_TOP, "STB AI TOP DOWN CAMERA",
                                                0, 200, 0, 90, 0, 0);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_TOP, aiTop);

            // camera at the nose, pitched 15 degrees and facing back
            AICamera aiNose = new AICamera("AI Nose View", DATA_REQUESTS.VIEW_AI_EX_AI_NOSE, "STB AI NOSE CAMERA",
                                                 0, 15,
                                                 75, 15, 0, 180);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_NOSE, aiNose);


            //camera from the tail forward but slighty pointing up
            AICamera aiTail = new AICamera("AI Tail View", DATA_REQUESTS.VIEW_AI_EX_AI_TAIL, "STB AI TAIL CAMERA",
                                                 0, 25,
                                                 -100, 16, 0, 0);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_TAIL, aiTail);


            // camera left pointing left
            AICamera aiLeftWin = new AICamera("AI Left Window", DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_WIN, "STB AI LEFT WINDOW CAMERA",
                                                0, 2, 0, 0, 0, 270);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_WIN, aiLeftWin);


            // camera right pointing right
            AICamera aiRightWin = new AICamera("AI Right Window", DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_WIN, "STB AI RIGHT WINDOW CAMERA",
                                               0, 2, 0, 0, 0, 90);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_WIN, aiRightWin);


            // camera left, forward and slightly ahead and up
            AICamera aiLeftBody = new AICamera("AI Left Body View", DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_BODY, "STB AI LEFT BODY CAMERA",
                                               -80, 10,
                                               20, 10, 0, 105);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_LEFT_BODY, aiLeftBody);

            // camera right, forward and slightly ahead and up
            AICamera aiRightBody = new AICamera("AI Right Body View", DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_BODY, "STB AI RIGHT BODY CAMERA",
                                               80, 10,
                                               20, 10, 0, 255);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_AI_RIGHT_BODY, aiRightBody);


            // observer view from airport center
            StbObserver sceneryObserver = new StbObserver("Observer View from Airport Centre", DATA_REQUESTS.VIEW_AI_EX_OBSERVER_AIRPORT);
            // Observers are registered here whatever the settings say; only
            // CreateExtendedAiViewsInSim leaves them out when the AI observer is disabled.
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_OBSERVER_AIRPORT, sceneryObserver);


            // runway currently used for takeoff or landing
            StbObserver runwayObserver = new StbObserver("Observer View from Runway", DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONRUNWAY);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONRUNWAY, runwayObserver);


            // observer view from parking
            StbObserver parkingObserver = new StbObserver("Observer View from Parking", DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONPARKING, 48, 27);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ONPARKING, parkingObserver);


            // flyby view from nearby location
            StbObserver flybyObserver = new StbObserver("Observer Flyby View", DATA_REQUESTS.VIEW_AI_EX_OBSERVER_FLYBY, 48, 27);
            _extendedAiViews.Add(DATA_REQUESTS.VIEW_AI_EX_OBSERVER_FLYBY, flybyObserver);

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectWrapper.DefineExtendedAiViews");
        }

        /// <summary>
        /// Needs _extendedAiViews from DefineExtendedAiViews and a live _simconnect. Skipped
        /// observers stay in the dictionary, so lookups still return them even though they were not
        /// created in the simulator.
        /// </summary>
        private void CreateExtendedAiViewsInSim()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectWrapper.CreateExtendedAiViewsInSim");
          

            foreach (KeyValuePair<DATA_REQUESTS, IViewAiEx> k in _extendedAiViews)
            {
                // skip observers when the AI observer is disabled
                if (k.Value is StbObserver && !_liveSettings.enableAIObserver)
                {
                    continue;
                }


                // Every entry that is not a skipped observer creates its view in the simulator
                // over the shared connection.
                k.Value.CreateViewEx(_simconnect);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< SimConnectWrapper.CreateExtendedAiViewsInSim");
         
        }



        /// <summary>
        /// Handles observer data replies by their request id. For the zoom cases, the observer's
        /// current horizontal and vertical field of view is passed to the static
        /// ZoomActiveObserver, which acts on the active observer. Any other id is logged and
        /// ignored.
        /// </summary>
        private void SimConnect_OnRecvObserverData(SimConnect sender, SIMCONNECT_RECV_OBSERVER_DATA data)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> SimConnectWrapper.SimConnect_OnRecvObserverData");
           
            switch ((DATA_REQUESTS)data.dwRequestID)
            {
                case DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ZOOM_IN:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.OnRecvObserverData: Received VIEW_AI_EX_OBSERVER_ZOOM_IN.");
                    StbObserver.ZoomActiveObserver(StbObserver.OBSERVER_ZOOM_TYPE.IN, data.ObserverData.FieldOfViewH, data.ObserverData.FieldOfViewV, this._simconnect);
                    break;

                case DATA_REQUESTS.VIEW_AI_EX_OBSERVER_ZOOM_OUT:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.OnRecvObserverData: Received VIEW_AI_EX_OBSERVER_ZOOM_IN.");
                    StbObserver.ZoomActiveObserver(StbObserver.OBSERVER_ZOOM_TYPE.OUT, data.ObserverData.FieldOfViewH, data.ObserverData.FieldOfViewV, this._simconnect);
                    break;

                default:
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("SimConnectWrapper.OnRecvObserverData: Received unrecognised request ID:" + data.dwRequestID);
                    break;

            }



        }



        #endregion

    } // ends class



    #region Support Classes



    /// <summary>
    /// Holds a view's label and request id as given at construction, in protected fields so
    /// subclasses can read them.
    /// </summary>
    class ViewAiEx
    {

        protected string _uiText;
        protected StbSimConnect.DATA_REQUESTS _dataRequest;


        /// <summary>
        /// Returns the label unchanged, null included.
        /// </summary>
        public string GetUIText()
        {
            return _uiText;
        }


        public  ViewAiEx(string uiText, StbSimConnect.DATA_REQUESTS dataRequest)
        {

            this._uiText = uiText;
            this._dataRequest = dataRequest;

        }

    }
    #endregion

}
