namespace PELRENIX.STB.SimConnectWrapper
{
  using LockheedMartin.Prepar3D.SimConnect;
  using Messages;
  using System;
  using System.Text;

  /// <summary>
  /// Wrapper for a Prepar3D Observer used as a View on AIs. See SDK Page 530.
  /// This is internal access as public access used to trigger actions.
  /// This is the equivalent of the FSX IViewSystem object in the XAMLGauge SDK.
  /// </summary>
  internal class AIObserver : IViewAiEx
  {
    /// <summary>
    /// Denotes whether the observer is already created in the simulator.
    /// Assume only one remote instance of simulator.
    /// </summary>
    private static bool _isSharedObserverCreatedInSim = false;

    #region Constants...

    /// <summary>
    /// The maximum horizontal FOV angle of the observer.
    /// </summary>
    private const float MAX_OBSERVER_FOV_H = 90.0f;

    /// <summary>
    /// The minimum vertical FOV angle of the observer.
    /// </summary>
    private const float MIN_OBSERVER_FOV_V = 1.0f;

    /// <summary>
    /// The zoom increment of the observer's horizontal FOV.
    /// </summary>
    private const float OBSERVER_ZOOM_STEP_H = 0.2f;

    /// <summary>
    /// The zoom increment of the observer's vertical FOV.
    /// </summary>
    private const float OBSERVER_ZOOM_STEP_V = 9.0f / 80.0f;

    /// <summary>
    /// The observer title.
    /// </summary>
    private const string SIM_OBSERVER_TITLE = "STB AI Observer";

    #endregion Constants...

    #region Enumerations...

    /// <summary>
    /// Type of AI observer enumeration. For Future use.
    /// </summary>
    private enum AI_OBSERVER_TYPE : int { AIRPORT_CENTRE = 0, RUNWAY_THRESHOLD = 1, FLY_BY = 2 }

    /// <summary>
    /// The type of observer focus enumeration.
    /// </summary>
    private enum OBSERVER_FOCUS_TYPE : int { WORLD = 0, LOCAL = 1 }

    /// <summary>
    /// The type of observer regime enumeration.
    /// </summary>
    private enum OBSERVER_REGIME_TYPE : int { TELLURIAN = 0, TERRESTRIAL = 1, GHOST = 2 }

    /// <summary>
    /// The type of observer target enumeration.
    /// </summary>
    private enum OBSERVER_ROTATE_ON_TARGET_TYPE : int { AROUND_OWN_ORIGIN = 0, AROUND_TARGET = 1 }

    /// <summary>
    /// Direction of zoom out/in.
    /// </summary>
    public enum OBSERVER_ZOOM_TYPE : int { IN = 0, OUT = 1 }

    #endregion Enumerations...

    #region Member variables...

    /// <summary>
    /// Observer window title which must be unique across all clients.
    /// </summary>
    private string _uiText;

    /// <summary>
    /// The SimConnect data request for this observer
    /// </summary>
    private STB.Client.StbSimConnect.DATA_REQUESTS _dataRequest;

    /// <summary>
    /// The Flight Simulator object ID when in use.
    /// </summary>
    private UInt32 _fsObjectId;

    #endregion Member variables...

    #region IViewEx...
    /// <summary>
    /// Gets the UI text.
    /// </summary>
    /// <returns></returns>
    public string GetUIText()
    {
      return _uiText;
    }
    #endregion IViewEx...

    /// <summary>
    /// The Initial Horizontal Field Of View Angle for the Observer.
    /// </summary>
    private float _initialHFOV = 8.0f;

    /// <summary>
    /// The Initial Vertical Field Of View Angle for the Observer.
    /// </summary>
    private float _initialVFOV = 4.5f;

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AIObserver"/> class.
    /// </summary>
    /// <param name="uiText">The text to display as the title for the observer. Must be unique across all clients.</param>
    /// <param name="dataRequest">The dataRequest allocated to this instance.</param>
    public AIObserver(string uiText, STB.Client.StbSimConnect.DATA_REQUESTS dataRequest)
    {
      // _fsObjectId starts at zero, which marks the state where no AI object is tracked.
      _uiText = uiText;
      _dataRequest = dataRequest;
      _fsObjectId = 0;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AIObserver"/> class.
    /// </summary>
    /// <param name="uiText">The text to display as the title for the observer. Must be unique across all clients.</param>
    /// <param name="dataRequest">The data request.</param>
    /// <param name="initialHFOV">The initial h FOV.</param>
    /// <param name="initialVFOV">The initial v FOV.</param>
    public AIObserver(string uiText, STB.Client.StbSimConnect.DATA_REQUESTS dataRequest, float initialHFOV, float initialVFOV)
    : this(uiText, dataRequest)
    {
      // The chained constructor runs first, so these values replace the 8.0 by 4.5 defaults.
      _initialHFOV = initialHFOV;
      _initialVFOV = initialVFOV;
    }

    #endregion Constructors

    #region Public methods...

    /// <summary>
    /// Returns a <see cref="System.String"/> that represents this instance.
    /// </summary>
    /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
    public override string ToString()
    {
      StringBuilder b = new StringBuilder();
      b.Append("AIObserver utText:");
      b.Append(_uiText);
      b.Append(", dataRq:");
      b.Append(_dataRequest);
      b.Append(", fsObjectId:#");
      b.Append(_fsObjectId);
      return b.ToString();
    }

    /// <summary>
    /// Create the shared observer in the simulator if it does not exist yet.
    /// </summary>
    public void CreateViewEx(SimConnect simconnect)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AIObserver.CreateViewEx() " + this.ToString());

      // The flag is static, so every AIObserver instance in the process shares one simulator
      // observer, and only the first CreateViewEx call after start-up or after DeleteViewEx
      // creates it. Later calls only log.
      if (!_isSharedObserverCreatedInSim)
      {
        // An observer only needs to be created once.
        // Create a new observer.
        if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AIObserver.CreateViewEx() Creating observer in simulator.");

        // Steps and focal length are set to 1.0. The enums are cast to the integer types that the
        // SimConnect struct fields expect.
        SIMCONNECT_DATA_OBSERVER observerStruct = new SIMCONNECT_DATA_OBSERVER();

        observerStruct.LinearStep = 1.0f;
        observerStruct.AngularStep = 1.0f;
        observerStruct.FocalLength = 1.0f;
        observerStruct.FocusFixed = (int)OBSERVER_FOCUS_TYPE.WORLD;		// Focus on the Earth
        observerStruct.Regime = (uint)OBSERVER_REGIME_TYPE.TERRESTRIAL;	// Move relative to the terrain
        observerStruct.RotateOnTarget = (int)OBSERVER_ROTATE_ON_TARGET_TYPE.AROUND_TARGET;  // Rotate around the target

        // The observer is addressed by SIM_OBSERVER_TITLE in every later SimConnect call, so this
        // title is the single handle for the shared observer.
        simconnect.CreateObserver(SIM_OBSERVER_TITLE, observerStruct);

        // Asks once for the user aircraft's data, so the new observer can first be placed on the
        // user's own aircraft.
        RequestSimToObserveUser(simconnect);
        // The flag is set only after both calls return. If either throws, a later call will
        // attempt creation again.
        _isSharedObserverCreatedInSim = true;
      }

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AIObserver.CreateViewEx() ");
    }

    private void RequestSimToObserveUser(SimConnect simconnect)
    {
      // This is a fixed request id, separate from the per-instance _dataRequest, so the one-off
      // user-position reply can be told apart from this observer's own requests.
      const int VIEW_AI_EX_USER_POS_FOR_OBSERVER = -293967237;

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("AIObserver.RequestSimToObserveUser: " +
              "SimConnect.RequestDataOnSimObject(" +
              "VIEW_AI_EX_USER_POS_FOR_OBSERVER, " +
              "USER_AIRCRAFT_VECTOR_UPDATE, SimConnect.SIMCONNECT_OBJECT_ID_USER, " +
              "SIMCONNECT_PERIOD.ONCE, " +
              "SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0)");

      // unchecked lets the negative constant be converted into the DATA_REQUESTS enum type without
      // a compile-time range error.
      simconnect.RequestDataOnSimObject(
        unchecked((STB.Client.StbSimConnect.DATA_REQUESTS)VIEW_AI_EX_USER_POS_FOR_OBSERVER),
        STB.Client.StbSimConnect.DATA_DEFINITIONS.USER_AIRCRAFT_VECTOR_UPDATE,
        SimConnect.SIMCONNECT_OBJECT_ID_USER, SIMCONNECT_PERIOD.ONCE, SIMCONNECT_DATA_REQUEST_FLAG.DEFAULT, 0, 0, 0);
    }

    public static void ObserveUser(SimConnect simconnect, double latitude, double longitude, double altitude)
    {
      // Altitude arrives in feet and is lifted 500 ft above the aircraft before conversion. For
      // example, 1000 ft becomes 1500 ft, which SetSimObserverPosition sends as 457.2 m.
      SetSimObserverPosition(simconnect, latitude, longitude, altitude + 500.0);

      const float hFOV70NM = 70.0f;
      const float vFOV50NM = 50.0f;

      // A wide 70 by 50 field of view is set before tracking starts, so the user aircraft is in
      // frame once tracking begins.
      SetSimObserverFOV(simconnect, hFOV70NM, vFOV50NM);
      simconnect.ObserverTrackEntityOn(SIM_OBSERVER_TITLE, 1u);
    }

    /// <summary>
    /// Marks the shared observer as no longer created in the simulator.
    /// </summary>
    public void DeleteViewEx(SimConnect simConnect)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AIObserver.DeleteViewEx() ");

      // Only the static flag is cleared, and no SimConnect call is made. The next CreateViewEx
      // will call CreateObserver again with the same title.
      _isSharedObserverCreatedInSim = false;
    }


    #region IViewAiEx

    /// <summary>
    /// Instructs the observer to start tracking a specific AI object
    /// </summary>
    /// <param name="simconnect"></param>
    /// <param name="fsObjectId">The Flight Simulator object ID to observe.</param>
    public void CreateAiViewEx(SimConnect simconnect, uint fsObjectId)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AIObserver.CreateAiViewEx() fsObjectId:#{0}, observer:{1}", fsObjectId, this.ToString());

      // The observer switches to the new object before _fsObjectId is recorded. If the call
      // throws, the stored id still names the previous target.
      simconnect.ObserverTrackEntityOn(SIM_OBSERVER_TITLE, fsObjectId);
      // A nonzero _fsObjectId means an AI object is being tracked, and DeleteAiViewEx relies on
      // this.
      _fsObjectId = fsObjectId;

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AIObserver.CreateAiViewEx()");
    }

    #endregion IViewAiEx

    public static void SetSimObserverPosition(SimConnect simconnect, double latitude, double longitude, double altitude)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AIObserver.SetSimObserverPosition() lat:{0}, long:{1}, alt:{2}", latitude, longitude, altitude);

      SIMCONNECT_DATA_LATLONALT latLonAlt = new SIMCONNECT_DATA_LATLONALT();
      latLonAlt.Latitude = latitude;
      latLonAlt.Longitude = longitude;
      // Callers pass altitude in feet, and SimConnect receives metres. For example, 1000 ft is
      // sent as 304.8 m.
      latLonAlt.Altitude = altitude * 0.30480;                      // ft to m
      simconnect.SetObserverPosition(SIM_OBSERVER_TITLE, latLonAlt);
    }

    /// <summary>
    /// Sets the sim observer FOV.
    /// </summary>
    /// <param name="simconnect">The simconnect.</param>
    /// <param name="horizontal">The horizontal.</param>
    /// <param name="vertical">The vertical.</param>
    public static void SetSimObserverFOV(SimConnect simconnect, float horizontal, float vertical)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AIObserver.SetSimObserverFOV() H FOV:{0}, V FOV:{1}", horizontal, vertical);

      simconnect.SetObserverFieldOfView(AIObserver.SIM_OBSERVER_TITLE, horizontal, vertical);
    }

    /// <summary>
    /// Sets the sim observer default fov.
    /// </summary>
    /// <param name="simconnect">The simconnect.</param>
    public void SetSimDefaultObserverFOV(SimConnect simconnect)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AIObserver.SetSimObserverFOV() H FOV:{0}, V FOV:{1}", _initialHFOV, _initialVFOV);

      // Restores the FOV given to the constructor, or 8.0 by 4.5 if none was given.
      simconnect.SetObserverFieldOfView(AIObserver.SIM_OBSERVER_TITLE, this._initialHFOV, this._initialVFOV);
    }

    /// <summary>
    /// Stops tracking the current AI object and returns to observing the user.
    /// </summary>
    public void DeleteAiViewEx(SimConnect simconnect)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AIObserver.DeleteAiViewEx() " + ToString());

      // Zero marks the state where no AI object is tracked, so calling this twice, or before
      // CreateAiViewEx, does nothing.
      if (_fsObjectId != 0)
      {
        // Tracking is turned off before the user-position request, so the user-aircraft reply is
        // not overridden by the old target.
        simconnect.ObserverTrackEntityOff(SIM_OBSERVER_TITLE);
        RequestSimToObserveUser(simconnect);
        // The id is reset last, which keeps DeleteAiViewEx from repeating the off and re-observe
        // calls on later invocations.
        _fsObjectId = 0;
      }

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AIObserver.DeleteAiViewEx()");
    }

    /// <summary>
    /// Activates an observe for a specific object AI object.
    /// </summary>
    /// <param name="simconnect">The simconnect.</param>
    public void ActivateAiViewEx(SimConnect simconnect)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AIObserver.ActivateAiViewEx() " + ToString());

      // Makes the shared observer the active simulator view. It does not change which object it
      // tracks.
      simconnect.ChangeView(SIM_OBSERVER_TITLE);
    }

    /// <summary>
    /// Requests the observer data.
    /// </summary>
    /// <param name="simConnect">The simconnect.</param>
    /// <param name="dataRequest">The data request.</param>
    public void RequestObserverData(SimConnect simConnect, STB.Client.StbSimConnect.DATA_REQUESTS dataRequest)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AIObserver.RequestObserverData() Observer:{0}, DataRequest:{1}", this.ToString(), dataRequest);

      // Uses the request id the caller supplies, not _dataRequest, so the reply is tagged with
      // that value.
      simConnect.RequestObserverData((Enum)dataRequest, SIM_OBSERVER_TITLE);
    }

    /// <summary>
    /// Zooms the observer's view out or in by one step of its field of view.
    /// </summary>
    /// <param name="zoomDirection">The zoom direction.</param>
    /// <param name="simConnect">The sim connect.</param>
    /// <param name="currentHorizontalFOV">The current horizontal FOV.</param>
    /// <param name="currentVerticalFOV">The current vertical FOV.</param>
    /// <exception cref="System.InvalidOperationException">AIObserver.ZoomUsingFov Unrecognised OBSERVER_ZOOM_TYPE: " + zoomDirection</exception>
    public void ZoomUsingFov(OBSERVER_ZOOM_TYPE zoomDirection, SimConnect simConnect, float currentHorizontalFOV, float currentVerticalFOV)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> AIObserver.ZoomUsingFov: " +
        "zoomDirection:{0}, currentFOV_H:{1}, currentFOV_V:{2}, Observer:{3}", zoomDirection, currentHorizontalFOV, currentVerticalFOV, this);

      // Starts from the caller's current values. This method keeps no FOV state of its own, so the
      // caller must pass the latest FOV values.
      float newFOV_H = currentHorizontalFOV;
      float newFOV_V = currentVerticalFOV;

      switch (zoomDirection)
      {
        case OBSERVER_ZOOM_TYPE.OUT:
          //checks that horizontal FOV is less than the maximum to allow it to zoom out
          if (currentHorizontalFOV >= MAX_OBSERVER_FOV_H)
          {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AIObserver.ZoomUsingFov: At Maximum FOV, cannot zoom out.");
            return;
          }
          // The two steps, 0.2 and 0.1125, keep a 16:9 ratio. Starting from 8.0 by 4.5, one step
          // out gives 8.2 by 4.6125, which keeps the same shape.
          newFOV_H = (currentHorizontalFOV + OBSERVER_ZOOM_STEP_H);
          newFOV_V = (currentVerticalFOV + OBSERVER_ZOOM_STEP_V);
          break;
        case OBSERVER_ZOOM_TYPE.IN:
          //checks that horizontal FOV is greater than the minimum to allow it to zoom in
          if (currentHorizontalFOV <= MIN_OBSERVER_FOV_V)
          {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AIObserver.ZoomUsingFov: At Minimum FOV, cannot zoom in.");
            return;
          }
          newFOV_H = (currentHorizontalFOV - OBSERVER_ZOOM_STEP_H);
          newFOV_V = (currentVerticalFOV - OBSERVER_ZOOM_STEP_V);
          break;
        default:
          // Only reached for a value outside the two defined members, such as a cast integer.
          throw new System.InvalidOperationException("AIObserver.ZoomUsingFov Unrecognised OBSERVER_ZOOM_TYPE: " + zoomDirection);
      }

      // This call is reached only when a step was applied. Both early returns leave the
      // simulator's FOV unchanged.
      simConnect.SetObserverFieldOfView(AIObserver.SIM_OBSERVER_TITLE, newFOV_H, newFOV_V);

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< AIObserver.ZoomUsingFov simConnect.SetObserverFieldOfView " +
      "newFOV_H:{0}, newFOV_V:{1},", newFOV_H, newFOV_V);
    }

    /// <summary>
    /// Moves the shared observer to the given position.
    /// </summary>
    /// <param name="simconnect">The SimConnect instance.</param>
    /// <param name="latitude">The latitude for the position.</param>
    /// <param name="longitude">The longitude for the position.</param>
    /// <param name="altitude">The altitude for the position.</param>
    public static void SetAllObserverPositions(SimConnect simconnect, double latitude, double longitude, double altitude)
    {
      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< AIObserver.SetAllObserverPositions lat:{0}, long:{1}, alt:{2}", latitude, longitude, altitude);

      // Forwards the altitude unchanged in feet. Unlike ObserveUser, no 500 ft offset is added.
      SetSimObserverPosition(simconnect, latitude, longitude, altitude);
    }

    /// <summary>
    /// Gets the id for the data set.
    /// </summary>
    /// <returns></returns>
    public STB.Client.StbSimConnect.DATA_REQUESTS GetID()
    {
      // Returns the request id given at construction. It is not the fixed id used for the
      // user-position request.
      return _dataRequest;
    }

    #endregion Public methods...
  }
}
