/*
 * Drives one simulator observer camera, named by a fixed title and shared by several view objects
 * that each carry a data request id. Static fields record whether the camera exists, which sim
 * object it tracks and which instance is active, so all instances see the same state and the
 * static helpers act through the active one. The expected order is: CreateViewEx creates the
 * camera once and asks for the user's position, and CreateAiViewEx tracks an object and makes its
 * instance active. Then ActivateAiViewEx switches the view, and DeleteAiViewEx and DeleteViewEx
 * undo the steps. Field of view and position are set directly on the titled camera.
 */
using PELRENIX.STB.Client;
using PELRENIX.STB.Messages;
using PELRENIX.STB.SimConnectWrapper.Properties;
using LockheedMartin.Prepar3D.SimConnect;
using System;
using System.Text;
using static PELRENIX.STB.SimConnectWrapper.AbstractObserver;

namespace PELRENIX.STB.SimConnectWrapper
{
    internal class StbObserver : ViewAiEx, IViewAiEx
    {
        /// <summary>
        /// These values are cast to uint when the camera is created; TERRESTRIAL and AROUND_TARGET
        /// are the ones used.
        /// </summary>
        private enum OBSERVER_REGIME_TYPE { TELLURIAN, TERRESTRIAL, GHOST }
        private enum OBSERVER_FOCUS_TYPE { WORLD, LOCAL }
        private enum OBSERVER_ROTATE_ON_TARGET_TYPE { AROUND_OWN_ORIGIN, AROUND_TARGET }

        public enum OBSERVER_ZOOM_TYPE { IN, OUT }
        /// <summary>
        /// Zoom out stops once the horizontal field of view reaches this value.
        /// </summary>
        private const float MAX_OBSERVER_FOV_H = 90.000000f;
        /// <summary>
        /// ZoomUsingFov compares the horizontal field of view, not the vertical one, against this
        /// value.
        /// </summary>
        private const float MIN_OBSERVER_FOV_V = 1.000000f;
        private const float OBSERVER_ZOOM_STEP_H = 0.2f;
        /// <summary>
        /// The vertical step keeps a 16:9 ratio: 0.2 / 16 × 9 = 0.1125 per step.
        /// </summary>
        private const float OBSERVER_ZOOM_STEP_V = (OBSERVER_ZOOM_STEP_H / 16.0f) * 9.0f;

        /// <summary>
        /// Defaults of 8 by 4.5, also 16:9; the four-argument constructor replaces them, and
        /// SetSimDefaultObserverFOV applies them.
        /// </summary>
        private float _initialHFOV = 8.000000f;
        private float _initialVFOV = 4.500000f;

        private const string SIM_OBSERVER_TITLE = "STB Observer";
        /// <summary>
        /// Static, so the camera is created once however many view instances exist.
        /// </summary>
        private static bool _isSharedObserverCreatedInSim = false;
        /// <summary>
        /// 0 means nothing is tracked, so IsObserverTrackingAi(0) returns true whenever nothing is
        /// tracked.
        /// </summary>
        private static uint _trackedSimObjectId = 0;
        /// <summary>
        /// The instance last given an object by CreateAiViewEx; the static helpers act through it.
        /// </summary>
        private static StbObserver _activeAbstractObserver = null;

        public StbObserver(string uiText, StbSimConnect.DATA_REQUESTS dataRequest)
            : base(uiText, dataRequest)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.ctor() uiText: {0}, dataRequest:{1}.", uiText, dataRequest);
        }

        public StbObserver(string uiText, StbSimConnect.DATA_REQUESTS dataRequest, float initialHFOV, float initialVFOV)
            : this(uiText, dataRequest)
        {
            _initialHFOV = initialHFOV;
            _initialVFOV = initialVFOV;
        }

        /// <summary>
        /// Prints the shared tracked id, so every instance shows the same id.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("StbObserver DataRequest:");
            builder.Append(_dataRequest);
            builder.Append(", trackedSimObjectId:#");
            builder.Append(_trackedSimObjectId);
            return builder.ToString();
        }

        /// <summary>
        /// Declared with new, so it hides the base method: a call through a ViewAiEx reference runs
        /// the base version instead.
        /// </summary>
        public new void CreateViewEx(SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> StbObserver.CreateViewEx() Abstract Observer: {0}", ToString());

            // Only the first call across all instances creates the camera; later calls do nothing
            // until DeleteViewEx clears the flag.
            if (!_isSharedObserverCreatedInSim)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("StbObserver.CreateViewEx() Creating observer in simulator.");

                SIMCONNECT_DATA_OBSERVER simConnectObserver = new SIMCONNECT_DATA_OBSERVER
                {
                    LinearStep = 1f,
                    AngularStep = 1f,
                    FocalLength = 1f,
                    FocusFixed = 0,
                    Regime = (uint)OBSERVER_REGIME_TYPE.TERRESTRIAL,
                    RotateOnTarget = (uint)OBSERVER_ROTATE_ON_TARGET_TYPE.AROUND_TARGET
                };

                simconnect.CreateObserver(SIM_OBSERVER_TITLE, simConnectObserver);

                RequestSimToObserveUser(simconnect);

                // Set only after both SimConnect calls return, so if either throws, the flag stays
                // false and the next call tries again.
                _isSharedObserverCreatedInSim = true;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< StbObserver.CreateViewEx() ");
        }

        public void CreateAiViewEx(uint simObjectId, SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> StbObserver.CreateAiViewEx() Abstract Observer:{0}, simObjectId:#{1}", ToString(), simObjectId);

            // Points the shared camera at this object whichever instance asked before.
            simconnect.ObserverTrackEntityOn(SIM_OBSERVER_TITLE, simObjectId);

            _trackedSimObjectId = simObjectId;
            // Replaces any previously active instance, so the static helpers now act through this
            // one.
            _activeAbstractObserver = this;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< StbObserver.CreateAiViewEx()");
        }

        public void DeleteViewEx()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.DeleteViewEx() Abstract Observer:{0}", ToString());

            // Resets only static state and makes no SimConnect call, so the camera itself is not
            // removed from the simulator here.
            _activeAbstractObserver = null;
            _trackedSimObjectId = 0;
            _isSharedObserverCreatedInSim = false;
        }

        public void DeleteAiViewEx(bool isTrackedSimObjectDeleted, SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> StbObserver.DeleteAiViewEx() Abstract Observer: {0},isTrackedSimObjectDeleted:{1}", ToString(), isTrackedSimObjectDeleted);

            // When the tracked object is gone, the user's position is requested instead of
            // switching tracking off; either way the tracked id becomes 0, but the instance stays
            // active.
            if (isTrackedSimObjectDeleted)
                RequestSimToObserveUser(simconnect);
            else
                simconnect.ObserverTrackEntityOff(SIM_OBSERVER_TITLE);

            _trackedSimObjectId = 0;

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< StbObserver.DeleteAiViewEx()");
        }

        public void ActivateAiViewEx(SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.ActivateAiViewEx() Abstract Observer:{0}", ToString());

            simconnect.ChangeView(SIM_OBSERVER_TITLE);
        }

        private void RequestSimToObserveUser(SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.RequestSimToObserveUser Abstract Observer: {0}", ToString());

            // One-time request for the user aircraft's coordinates and heading, using ids from
            // AbstractObserver cast to this wrapper's enums.
            simconnect.RequestDataOnSimObject(
                (StbSimConnect.DATA_REQUESTS)OBSERVER_WORLD_COORDINATES_DEFINITION_REQUEST_ID,
                (StbSimConnect.DATA_DEFINITIONS)OBSERVER_COORDINATES_HEADING_DEFINITION_REQUEST_ID,
                SimConnect.SIMCONNECT_OBJECT_ID_USER,
                SIMCONNECT_PERIOD.ONCE,
                SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
        }

        public void SetSimDefaultObserverFOV(SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.SetSimObserverFOV() Abstract Observer:{0}, H-FOV:{1}, V-FOV:{2}", ToString(), _initialHFOV, _initialVFOV);

            simconnect.SetObserverFieldOfView(SIM_OBSERVER_TITLE, _initialHFOV, _initialVFOV);
        }

        public void RequestObserverData(StbSimConnect.DATA_REQUESTS dataRequest, SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.RequestObserverData() Abstract Observer:{0}, DataRequest:{1}", ToString(), dataRequest);

            // The reply comes under the caller's request id, not under this instance's own id.
            simconnect.RequestObserverData((StbSimConnect.DATA_REQUESTS)dataRequest, SIM_OBSERVER_TITLE);
        }

        /// <summary>
        /// Steps from the values passed in: zooming out from 8 by 4.5 gives 8.2 by 4.6125, and
        /// zooming in gives 7.8 by 4.3875.
        /// </summary>
        public void ZoomUsingFov(OBSERVER_ZOOM_TYPE zoomDirection, float currentHorizontalFOV, float currentVerticalFOV, SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> StbObserver.ZoomUsingFov() Abstract Observer:{0}, zoomDirection:{1}, currentFOV_H:{2}, currentFOV_V:{3}",
                     ToString(), zoomDirection, currentHorizontalFOV, currentVerticalFOV);

            float newHorizontalFOV = currentHorizontalFOV;
            float newVerticalFOV = currentVerticalFOV;

            switch (zoomDirection)
            {
                case OBSERVER_ZOOM_TYPE.OUT:
                    // The limit is tested before stepping, so the result can pass it by up to one
                    // step: zooming out from 89.9 gives about 90.1.
                    if (currentHorizontalFOV >= MAX_OBSERVER_FOV_H)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("< StbObserver.ZoomUsingFov: At Maximum FOV, cannot zoom out.");

                        return; // max field of view of 90 H and 50.625 V for 16:9 displays
                    }

                    newHorizontalFOV = currentHorizontalFOV + OBSERVER_ZOOM_STEP_H;
                    newVerticalFOV = currentVerticalFOV + OBSERVER_ZOOM_STEP_V;
                    break;
                case OBSERVER_ZOOM_TYPE.IN:
                    // Zooming in from 1.1 gives about 0.9, below the limit; the next zoom in then
                    // returns without change.
                    if (currentHorizontalFOV <= MIN_OBSERVER_FOV_V)
                    {
                        if (TraceLogEx.traceSwitch.TraceVerbose)
                            TraceLogEx.Write("< StbObserver.ZoomUsingFov: At Minimum FOV, cannot zoom in.");

                        return; // min field of view of 1 H and 0.5625 V for 16:9 displays
                    }

                    newHorizontalFOV = currentHorizontalFOV - OBSERVER_ZOOM_STEP_H;
                    newVerticalFOV = currentVerticalFOV - OBSERVER_ZOOM_STEP_V;
                    break;
                default:
                    // Reached only when an undefined value has been cast to the enum.
                    throw new InvalidOperationException("StbObserver.ZoomUsingFov Unrecognised OBSERVER_ZOOM_TYPE: " + zoomDirection.ToString());
            }
            simconnect.SetObserverFieldOfView(SIM_OBSERVER_TITLE, newHorizontalFOV, newVerticalFOV);

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< StbObserver.ZoomUsingFov() simConnect.SetObserverFieldOfView newFOV_H:{0}, newFOV_V:{1},", newHorizontalFOV, newVerticalFOV);
        }

        public StbSimConnect.DATA_REQUESTS GetObserverId()
        {
            return _dataRequest;
        }

        public static bool IsObserverTrackingAi(uint simObjectId)
        {
            return _trackedSimObjectId == simObjectId;
        }

        /// <summary>
        /// Asks once for the tracked object's coordinates and heading, for a side switch; does
        /// nothing unless the active instance has the flyby request id.
        /// </summary>
        public static void RequestSimObjectPositionForSwitch(SimConnect simconnect)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("> StbObserver.RequestSimObjectPositionForSwitch()");

            if (IsFlybyObserverActive())
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("RequestSimObjectPositionForSwitch() simconnect.RequestDataOnSimObject(DATA_REQUESTS.FLYBY_OBSERVER_SWITCH_SIDES, DATA_DEFINITIONS.COORDINATES_HEADING, {0}, SIMCONNECT_PERIOD.ONCE, ", _trackedSimObjectId);

                simconnect.RequestDataOnSimObject(
                    (StbSimConnect.DATA_REQUESTS)FLYBY_OBSERVER_SWITCH_SIDES_REQUEST_ID,
                    (StbSimConnect.DATA_DEFINITIONS)SIMCONNECT_DATA_DEFINITION_COORDINATES_HEADING_DEFINITION_REQUEST_ID,
                    _trackedSimObjectId,
                    SIMCONNECT_PERIOD.ONCE,
                    SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("< StbObserver.RequestSimObjectPositionForSwitch()");
        }

        public static void RequestActiveObserverData(StbSimConnect.DATA_REQUESTS dataRequest, SimConnect simconnect)
        {
            // Needs an active instance set by CreateAiViewEx; with none the field is null and the
            // call throws NullReferenceException.
            _activeAbstractObserver.RequestObserverData(dataRequest, simconnect);
        }

        public static bool IsFlybyObserverActive()
        {
            // True only when an instance is active and it was constructed with
            // VIEW_AI_EX_OBSERVER_FLYBY as its request id.
            return (_activeAbstractObserver != null && _activeAbstractObserver.GetObserverId() == StbSimConnect.DATA_REQUESTS.VIEW_AI_EX_OBSERVER_FLYBY);
        }

        public static void DeleteActiveObserverAiView(bool isSubjectAiDeleted, SimConnect simconnect)
        {
            // Does nothing when no instance is active.
            if (_activeAbstractObserver != null)
                _activeAbstractObserver.DeleteAiViewEx(isSubjectAiDeleted, simconnect);
        }

        public static void DeleteObserver()
        {
            // Does nothing when no instance is active, so the static state is then not reset.
            if (_activeAbstractObserver != null)
                _activeAbstractObserver.DeleteViewEx();
        }

        public static void ZoomActiveObserver(OBSERVER_ZOOM_TYPE zoomDirection, float currentHorizontalFOV, float currentVerticalFOV, SimConnect simconnect)
        {
            // Like RequestActiveObserverData, this needs an active instance, or it throws
            // NullReferenceException.
            _activeAbstractObserver.ZoomUsingFov(zoomDirection, currentHorizontalFOV, currentVerticalFOV, simconnect);
        }

        public static void SetSimObserverFOV(SimConnect simconnect, float horizontal, float vertical)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.SetSimObserverFOV() H FOV:{0}, V FOV:{1}", horizontal, vertical);

            simconnect.SetObserverFieldOfView(SIM_OBSERVER_TITLE, horizontal, vertical);
        }

        /// <summary>
        /// Takes the altitude in feet and converts it to metres: 1000 ft is sent as 304.8 m.
        /// </summary>
        public static void SetSimObserverPosition(SimConnect simconnect, double latitude, double longitude, double altitude)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.SetSimObserverPosition() lat:{0}, long:{1}, alt:{2} ft", latitude, longitude, altitude);

            SIMCONNECT_DATA_LATLONALT observerCoords;
            observerCoords.Latitude = latitude;
            observerCoords.Longitude = longitude;
            observerCoords.Altitude = altitude * 0.3048;

            simconnect.SetObserverPosition(SIM_OBSERVER_TITLE, observerCoords);
        }

        /// <summary>
        /// Sends the position as given, with the altitude already in metres, as
        /// CalcNextObserverLocation and SwitchObsPosition return it; no conversion is applied.
        /// </summary>
        public static void SetSimObserverPosition(SimConnect simconnect, ref SIMCONNECT_DATA_LATLONALT position)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write(">< StbObserver.SetSimObserverPosition() lat:{0}, long:{1}, alt:{2} m", position.Latitude, position.Longitude, position.Altitude);

            simconnect.SetObserverPosition(SIM_OBSERVER_TITLE, position);
        }
    }
}
