// Stand-in for the simulator's managed SimConnect SDK (LockheedMartin.Prepar3D.SimConnect), written from the
// project's calls. It does the host's part from a state file (environment variable STB_SIMCONNECT_STATE):
// data definitions are answered with the state's values, SetDataOnSimObject and the AI create/remove calls
// change it and write it back. Calls with no effect on the state are appended to the log file named by
// STB_SIMCONNECT_LOG, one line each: "Method|argument|argument...".
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace LockheedMartin.Prepar3D.SimConnect
{
    public delegate void SimConnectRecvHandler<T>(SimConnect sender, T data);

    public class SimConnect : IDisposable
    {
        public const uint SIMCONNECT_OBJECT_ID_USER = 0;
        public const uint SIMCONNECT_UNUSED = 0xFFFFFFFF;

        private const string STATE_VARIABLE = "STB_SIMCONNECT_STATE";
        private const string LOG_VARIABLE = "STB_SIMCONNECT_LOG";

        /// <summary>Kind of message, carried in SIMCONNECT_RECV.dwID.</summary>
        private enum RecvId : uint { EXCEPTION = 1, OPEN, QUIT, EVENT, EVENT_OBJECT_ADDREMOVE, SIMOBJECT_DATA, SIMOBJECT_DATA_BYTYPE, ASSIGNED_OBJECT_ID, SYSTEM_STATE, TRAFFIC_SETTINGS, OBSERVER_DATA }

        private sealed class Datum
        {
            public string Name;
            public SIMCONNECT_DATATYPE Type;
            public float Epsilon;
        }

        private sealed class Definition
        {
            public readonly List<Datum> Datums = new List<Datum>();
            public Type StructType;
        }

        private sealed class Subscription
        {
            public uint RequestId, DefineId, ObjectId, Interval, Periods;
            public bool ChangedOnly;
            public string[] LastValues;
        }

        private sealed class InputMapping
        {
            public uint GroupId, DownEventId, DownValue;
            public string Definition;
        }

        public event SimConnectRecvHandler<SIMCONNECT_RECV_OPEN> OnRecvOpen;
        public event SimConnectRecvHandler<SIMCONNECT_RECV> OnRecvQuit;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_EXCEPTION> OnRecvException;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_EVENT> OnRecvEvent;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE> OnRecvEventObjectAddremove;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_SIMOBJECT_DATA> OnRecvSimobjectData;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE> OnRecvSimobjectDataBytype;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_ASSIGNED_OBJECT_ID> OnRecvAssignedObjectId;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_SYSTEM_STATE> OnRecvSystemState;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_TRAFFIC_SETTINGS> OnRecvTrafficSettings;
        public event SimConnectRecvHandler<SIMCONNECT_RECV_OBSERVER_DATA> OnRecvObserverData;

        private readonly object _sync = new object();
        private readonly Queue<Action> _queue = new Queue<Action>();
        private readonly Control _window;
        private readonly WaitHandle _eventHandle;
        private readonly string _logPath;
        private SimState _state;
        private readonly Dictionary<uint, Definition> _definitions = new Dictionary<uint, Definition>();
        private readonly Dictionary<uint, Subscription> _subscriptions = new Dictionary<uint, Subscription>();
        private readonly Dictionary<uint, string> _systemEvents = new Dictionary<uint, string>();
        private readonly Dictionary<string, uint> _clientEvents = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
        private readonly List<InputMapping> _inputMappings = new List<InputMapping>();
        private readonly Dictionary<uint, uint> _inputGroupStates = new Dictionary<uint, uint>();
        private readonly Dictionary<string, SIMCONNECT_DATA_OBSERVER> _observers = new Dictionary<string, SIMCONNECT_DATA_OBSERVER>();
        private readonly System.Threading.Timer _timer;
        private uint _cameraInstances;
        private uint _sendId;
        private bool _opened;
        private bool _closed;

        /// <summary>
        /// Opens the connection to the simulator. Without a state file (no simulator running) it throws the
        /// COMException the caller takes as "simulator not available".
        /// </summary>
        public SimConnect(string szName, IntPtr hWnd, uint UserEventWin32, WaitHandle hEventHandle, uint ConfigIndex)
        {
            // szName, UserEventWin32 and ConfigIndex are ignored in this stub. The real SimConnect
            // names the client with szName and uses ConfigIndex to pick a connection entry from
            // SimConnect.cfg.
            string statePath = Environment.GetEnvironmentVariable(STATE_VARIABLE);
            if (string.IsNullOrEmpty(statePath) || !File.Exists(statePath))
                throw new COMException("No simulator is running: " + STATE_VARIABLE + " names no state file.", unchecked((int)0x80004005));
            _state = SimState.Load(statePath);
            _logPath = Environment.GetEnvironmentVariable(LOG_VARIABLE);
            // The real SimConnect signals waiting messages by posting UserEventWin32 to this
            // window, and the client then calls ReceiveMessage from its window procedure. This
            // stub instead calls ReceiveMessage itself through BeginInvoke on the control, so a
            // window procedure never sees that message.
            _window = hWnd == IntPtr.Zero ? null : Control.FromHandle(hWnd);
            _eventHandle = hEventHandle;
            _timer = new System.Threading.Timer(_ => Post(Tick), null, 1000, 1000);
            Post(null);
        }

        /// <summary>Dispatches the queued replies to the events, on the caller's thread. The first call opens the session.</summary>
        public void ReceiveMessage()
        {
            while (true)
            {
                Action[] messages;
                lock (_sync)
                {
                    if (!_opened && !_closed)
                    {
                        _opened = true;
                        QueueOpen();
                    }
                    messages = _queue.ToArray();
                    _queue.Clear();
                }
                if (messages.Length == 0)
                    return;
                foreach (Action message in messages)
                {
                    if (_closed)
                        return;
                    message();
                }
            }
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _closed = true;
                _queue.Clear();
            }
            _timer.Dispose();
        }

        /// <summary>
        /// UnitsName and DatumID are ignored in this stub: values pass in and out exactly as
        /// written in the state file. The real SimConnect converts each datum to the named units.
        /// </summary>
        public void AddToDataDefinition(Enum DefineID, string DatumName, string UnitsName, SIMCONNECT_DATATYPE DatumType, float fEpsilon, uint DatumID)
        {
            lock (_sync)
                GetDefinition(DefineID).Datums.Add(new Datum { Name = DatumName, Type = DatumType, Epsilon = fEpsilon });
        }

        public void RegisterDataDefineStruct<T>(Enum dwID)
        {
            lock (_sync)
                GetDefinition(dwID).StructType = typeof(T);
        }

        public void SubscribeToSystemEvent(Enum EventID, string SystemEventName)
        {
            lock (_sync)
                _systemEvents[Id(EventID)] = SystemEventName;
        }

        public void MapClientEventToSimEvent(Enum EventID, string EventName)
        {
            lock (_sync)
                _clientEvents[EventName] = Id(EventID);
            Log("MapClientEventToSimEvent", EventID, EventName);
        }

        /// <summary>Answers with the object's values now (ONCE) or now and then every interval+1 seconds (SECOND); NEVER stops the request.</summary>
        public void RequestDataOnSimObject(Enum RequestID, Enum DefineID, uint ObjectID, SIMCONNECT_PERIOD Period, SIMCONNECT_DATA_REQUEST_FLAG Flags, uint origin, uint interval, uint limit)
        {
            lock (_sync)
            {
                uint sendId = ++_sendId;
                uint requestId = Id(RequestID);
                _subscriptions.Remove(requestId);
                if (Period == SIMCONNECT_PERIOD.NEVER)
                    return;
                SimObject simObject = _state.Find(ObjectID);
                Definition definition;
                if (simObject == null || !_definitions.TryGetValue(Id(DefineID), out definition) || definition.StructType == null)
                {
                    QueueException(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, sendId);
                }
                else
                {
                    // Only SECOND repeats in this stub. ONCE and every other period, SIM_FRAME and
                    // VISUAL_FRAME included, get a single answer, while the real SimConnect
                    // repeats frame periods every frame. origin and limit are ignored, and of the
                    // flags only CHANGED has an effect; TAGGED does not change the data layout
                    // here.
                    Subscription subscription = new Subscription { RequestId = requestId, DefineId = Id(DefineID), ObjectId = ObjectID, Interval = interval, ChangedOnly = (Flags & SIMCONNECT_DATA_REQUEST_FLAG.CHANGED) != 0 };
                    QueueData(subscription, simObject, 1, 1, false);
                    if (Period == SIMCONNECT_PERIOD.SECOND)
                        _subscriptions[requestId] = subscription;
                }
            }
            Post(null);
        }

        /// <summary>Answers once for each object of the type within the radius of the user aircraft, numbered 1 to the count.</summary>
        public void RequestDataOnSimObjectType(Enum RequestID, Enum DefineID, uint dwRadiusMeters, SIMCONNECT_SIMOBJECT_TYPE type)
        {
            lock (_sync)
            {
                uint sendId = ++_sendId;
                Definition definition;
                if (!_definitions.TryGetValue(Id(DefineID), out definition) || definition.StructType == null)
                {
                    QueueException(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, sendId);
                }
                else
                {
                    List<SimObject> found = _state.Objects.FindAll(o => o.ObjectType == type && DistanceFromUser(o) <= dwRadiusMeters);
                    for (int i = 0; i < found.Count; i++)
                        QueueData(new Subscription { RequestId = Id(RequestID), DefineId = Id(DefineID), ObjectId = found[i].Id }, found[i], (uint)i + 1, (uint)found.Count, true);
                }
            }
            Post(null);
        }

        /// <summary>Writes the struct's fields, in the definition's order, into the object's variables and saves the state file.</summary>
        public void SetDataOnSimObject(Enum DefineID, uint ObjectID, SIMCONNECT_DATA_SET_FLAG Flags, object pDataSet)
        {
            lock (_sync)
            {
                uint sendId = ++_sendId;
                SimObject simObject = _state.Find(ObjectID);
                Definition definition;
                if (simObject == null || !_definitions.TryGetValue(Id(DefineID), out definition))
                {
                    QueueException(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, sendId);
                }
                else
                {
                    // Flags are ignored, so the struct is always read as untagged data in the
                    // definition's order. The real SimConnect reads a different layout when the
                    // TAGGED flag is set.
                    int size = Marshal.SizeOf(pDataSet.GetType());
                    byte[] bytes = new byte[size];
                    IntPtr buffer = Marshal.AllocHGlobal(size);
                    try
                    {
                        Marshal.StructureToPtr(pDataSet, buffer, false);
                        Marshal.Copy(buffer, bytes, 0, size);
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(buffer);
                    }
                    BinaryReader reader = new BinaryReader(new MemoryStream(bytes));
                    foreach (Datum datum in definition.Datums)
                    {
                        if (reader.BaseStream.Position + DatumSize(datum.Type) > bytes.Length)
                            break;
                        simObject.Values[datum.Name] = ReadDatum(reader, datum.Type);
                    }
                    _state.Save();
                }
            }
            Post(null);
        }

        public void TransmitClientEvent(uint ObjectID, Enum EventID, uint dwData, Enum GroupID, SIMCONNECT_EVENT_FLAG Flags)
        {
            // This stub only logs the call. The real SimConnect sends the event to the simulator,
            // where it can act on the object or reach other clients.
            Log("TransmitClientEvent", ObjectID, EventID, dwData, GroupID, Flags);
        }

        public void MapInputEventToClientEvent(Enum GroupID, string szInputDefinition, Enum DownEventID, uint DownValue, Enum UpEventID, uint UpValue, bool bMaskable)
        {
            lock (_sync)
                _inputMappings.Add(new InputMapping { GroupId = Id(GroupID), Definition = szInputDefinition, DownEventId = Id(DownEventID), DownValue = DownValue });
            Log("MapInputEventToClientEvent", GroupID, szInputDefinition, DownEventID, DownValue, UpEventID, UpValue, bMaskable);
        }

        public void SetInputGroupState(Enum GroupID, uint dwState)
        {
            lock (_sync)
                _inputGroupStates[Id(GroupID)] = dwState;
            Log("SetInputGroupState", GroupID, dwState);
        }

        public void RemoveInputEvent(Enum GroupID, string szInputDefinition)
        {
            lock (_sync)
                _inputMappings.RemoveAll(m => m.GroupId == Id(GroupID) && string.Equals(m.Definition, szInputDefinition, StringComparison.OrdinalIgnoreCase));
            Log("RemoveInputEvent", GroupID, szInputDefinition);
        }

        /// <summary>Answers with the [sim] block's value of that state name, e.g. "Sim=1".</summary>
        public void RequestSystemState(Enum RequestID, string szState)
        {
            lock (_sync)
            {
                SIMCONNECT_RECV_SYSTEM_STATE data = new SIMCONNECT_RECV_SYSTEM_STATE { dwID = (uint)RecvId.SYSTEM_STATE, dwRequestID = Id(RequestID), dwInteger = (uint)SimValue(szState) };
                _queue.Enqueue(() => OnRecvSystemState?.Invoke(this, data));
            }
            Post(null);
        }

        /// <summary>Answers with the [sim] block's AirlineDensity, GADensity, AirportVehicleDensity, RoadTrafficDensity, LeisureBoatDensity and ShipsAndFerriesDensity.</summary>
        public void RequestTrafficSettings(Enum RequestID)
        {
            lock (_sync)
            {
                SIMCONNECT_RECV_TRAFFIC_SETTINGS data = new SIMCONNECT_RECV_TRAFFIC_SETTINGS
                {
                    dwID = (uint)RecvId.TRAFFIC_SETTINGS,
                    dwRequestID = Id(RequestID),
                    uAirlineDensity = (uint)SimValue("AirlineDensity"),
                    uGADensity = (uint)SimValue("GADensity"),
                    eAirportVehicleDensity = (uint)SimValue("AirportVehicleDensity"),
                    uRoadTrafficDensity = (uint)SimValue("RoadTrafficDensity"),
                    uLeisureBoatDensity = (uint)SimValue("LeisureBoatDensity"),
                    uShipsAndFerriesDensity = (uint)SimValue("ShipsAndFerriesDensity")
                };
                _queue.Enqueue(() => OnRecvTrafficSettings?.Invoke(this, data));
            }
            Post(null);
        }

        /// <summary>Drops the object from the state, saves it and raises the object-removed event.</summary>
        public void AIRemoveObject(uint ObjectID, Enum RequestID)
        {
            lock (_sync)
            {
                SimObject simObject = _state.Find(ObjectID);
                if (simObject == null || simObject == _state.User)
                {
                    QueueException(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, ++_sendId);
                }
                else
                {
                    _state.Objects.Remove(simObject);
                    _state.Save();
                    QueueAddRemove("ObjectRemoved", simObject);
                }
            }
            Post(null);
        }

        public void AIReleaseControl(uint ObjectID, Enum RequestID)
        {
            // This stub only logs the call. The real SimConnect takes the object out of the
            // simulator's AI control so the client can drive it.
            Log("AIReleaseControl", ObjectID, RequestID);
        }

        public void AIReleaseControlEx(uint ObjectID, Enum RequestID, bool bDestroyAI)
        {
            Log("AIReleaseControlEx", ObjectID, RequestID, bDestroyAI);
        }

        public void AISetAircraftFlightPlan(uint ObjectID, string szFlightPlanPath, Enum RequestID)
        {
            // This stub only logs the call and reads no flight plan file. The real SimConnect
            // loads the plan and has the aircraft follow it.
            Log("AISetAircraftFlightPlan", ObjectID, szFlightPlanPath, RequestID);
        }

        /// <summary>Adds a parked aircraft (TITLE, ATC ID, AI TRAFFIC FROMAIRPORT) and answers its new id under RequestID.</summary>
        public void AICreateParkedATCAircraft(string szContainerTitle, string szTailNumber, string szAirportID, Enum RequestID)
        {
            Log("AICreateParkedATCAircraft", szContainerTitle, szTailNumber, szAirportID, RequestID);
            CreateAircraft(RequestID, new Dictionary<string, string> { { "TITLE", szContainerTitle }, { "ATC ID", szTailNumber }, { "AI TRAFFIC FROMAIRPORT", szAirportID } });
        }

        /// <summary>Adds an aircraft en route (TITLE, ATC ID, ATC FLIGHT NUMBER) and answers its new id under RequestID; the flight plan goes to the log.</summary>
        public void AICreateEnrouteATCAircraft(string szContainerTitle, string szTailNumber, int iFlightNumber, string szFlightPlanPath, double dFlightPlanPosition, bool bTouchAndGo, Enum RequestID)
        {
            Log("AICreateEnrouteATCAircraft", szContainerTitle, szTailNumber, iFlightNumber, szFlightPlanPath, dFlightPlanPosition, bTouchAndGo, RequestID);
            // The flight plan file is not read here, and dFlightPlanPosition and bTouchAndGo only
            // reach the log, so the new object has no position. The real SimConnect places the
            // aircraft along the plan.
            CreateAircraft(RequestID, new Dictionary<string, string> { { "TITLE", szContainerTitle }, { "ATC ID", szTailNumber }, { "ATC FLIGHT NUMBER", iFlightNumber.ToString(CultureInfo.InvariantCulture) } });
        }

        public void ChangeView(string szName)
        {
            // This stub only logs the call; the real SimConnect switches the simulator's view.
            Log("ChangeView", szName);
        }

        public void CreateCameraDefinition(Guid guidCamera, SIMCONNECT_CAMERA_TYPE eCameraType, string szTitle, SIMCONNECT_DATA_XYZ xyzBias, SIMCONNECT_DATA_PBH pbhBias)
        {
            // This stub only logs the call and keeps no camera definition. CreateCameraInstance
            // answers with an id whether or not a definition was created.
            Log("CreateCameraDefinition", guidCamera, eCameraType, szTitle, xyzBias, pbhBias);
        }

        /// <summary>Answers the new instance's id (the count of instances made so far) under RequestID.</summary>
        public void CreateCameraInstance(Guid guidCamera, string szName, uint dwObjectID, Enum RequestID)
        {
            SIMCONNECT_RECV_ASSIGNED_OBJECT_ID data;
            lock (_sync)
            {
                data = new SIMCONNECT_RECV_ASSIGNED_OBJECT_ID { dwID = (uint)RecvId.ASSIGNED_OBJECT_ID, dwRequestID = Id(RequestID), dwObjectID = ++_cameraInstances };
                _queue.Enqueue(() => OnRecvAssignedObjectId?.Invoke(this, data));
            }
            Log("CreateCameraInstance", guidCamera, szName, dwObjectID, RequestID, data.dwObjectID);
            Post(null);
        }

        public void DeleteCameraInstance(Guid guidCamera, uint InstanceId)
        {
            Log("DeleteCameraInstance", guidCamera, InstanceId);
        }

        public void CreateObserver(string szName, SIMCONNECT_DATA_OBSERVER ObserverData)
        {
            lock (_sync)
                _observers[szName] = ObserverData;
            Log("CreateObserver", szName, ObserverData);
        }

        public void ObserverTrackEntityOn(string szName, uint dwObjectID)
        {
            Log("ObserverTrackEntityOn", szName, dwObjectID);
        }

        public void ObserverTrackEntityOff(string szName)
        {
            Log("ObserverTrackEntityOff", szName);
        }

        public void SetObserverPosition(string szName, SIMCONNECT_DATA_LATLONALT Position)
        {
            // The position is only logged, so RequestObserverData still answers with the position
            // given to CreateObserver. With the real SimConnect, later data reflects the moved
            // observer.
            Log("SetObserverPosition", szName, Position);
        }

        public void SetObserverFieldOfView(string szName, float fHorizontal, float fVertical)
        {
            lock (_sync)
            {
                SIMCONNECT_DATA_OBSERVER observer;
                if (_observers.TryGetValue(szName, out observer))
                {
                    observer.FieldOfViewH = fHorizontal;
                    observer.FieldOfViewV = fVertical;
                    _observers[szName] = observer;
                }
            }
            Log("SetObserverFieldOfView", szName, fHorizontal, fVertical);
        }

        /// <summary>Answers with the observer's data as CreateObserver and SetObserverFieldOfView left it.</summary>
        public void RequestObserverData(Enum RequestID, string szName)
        {
            lock (_sync)
            {
                SIMCONNECT_DATA_OBSERVER observer;
                if (!_observers.TryGetValue(szName, out observer))
                {
                    QueueException(SIMCONNECT_EXCEPTION.UNRECOGNIZED_ID, ++_sendId);
                }
                else
                {
                    SIMCONNECT_RECV_OBSERVER_DATA data = new SIMCONNECT_RECV_OBSERVER_DATA { dwID = (uint)RecvId.OBSERVER_DATA, dwRequestID = Id(RequestID), ObserverData = observer };
                    _queue.Enqueue(() => OnRecvObserverData?.Invoke(this, data));
                }
            }
            Post(null);
        }

        // ---- the host's side ----

        /// <summary>Runs the action (if any) and then ReceiveMessage on the window's thread; without a window the caller pumps.</summary>
        private void Post(Action action)
        {
            if (_closed)
                return;
            if (_window != null && !_window.IsDisposed && _window.IsHandleCreated)
            {
                try
                {
                    _window.BeginInvoke((MethodInvoker)delegate
                    {
                        if (action != null)
                            action();
                        if (!_closed)
                            ReceiveMessage();
                    });
                }
                catch (InvalidOperationException)
                {
                }
            }
            else if (action != null)
            {
                action();
            }
            if (_eventHandle is EventWaitHandle)
                ((EventWaitHandle)_eventHandle).Set();
        }

        /// <summary>Once a second: follow changes of the state file, answer the periodic requests.</summary>
        private void Tick()
        {
            lock (_sync)
            {
                if (_closed)
                    return;
                if (!File.Exists(_state.Path))
                {
                    _timer.Change(Timeout.Infinite, Timeout.Infinite);
                    SIMCONNECT_RECV quit = new SIMCONNECT_RECV { dwID = (uint)RecvId.QUIT };
                    _queue.Enqueue(() => OnRecvQuit?.Invoke(this, quit));
                    return;
                }
                try
                {
                    if (File.GetLastWriteTimeUtc(_state.Path) != _state.LastWrite)
                        Reload();
                }
                catch (Exception e) when (e is IOException || e is InvalidDataException)
                {
                    // The file is being written or is not readable yet: the next tick reads it again.
                }
                foreach (Subscription subscription in new List<Subscription>(_subscriptions.Values))
                {
                    SimObject simObject = _state.Find(subscription.ObjectId);
                    if (simObject == null)
                        _subscriptions.Remove(subscription.RequestId);
                    else if (++subscription.Periods > subscription.Interval)
                    {
                        subscription.Periods = 0;
                        QueueData(subscription, simObject, 1, 1, false);
                    }
                }
            }
        }

        /// <summary>Reads the state file again after someone else wrote it, and raises what changed: objects added or removed, sim started or stopped, pause, a key press, an event from another client.</summary>
        private void Reload()
        {
            SimState old = _state;
            _state = SimState.Load(old.Path);
            foreach (SimObject simObject in _state.Objects)
                if (old.Objects.Find(o => o.Id == simObject.Id) == null)
                    QueueAddRemove("ObjectAdded", simObject);
            foreach (SimObject simObject in old.Objects)
                if (_state.Objects.Find(o => o.Id == simObject.Id) == null)
                    QueueAddRemove("ObjectRemoved", simObject);
            if (SimValue("Sim") != SimState.ToLong(old.Get(null, "Sim")))
                QueueSystemEvent(SimValue("Sim") != 0 ? "SimStart" : "SimStop", 0);
            if (SimValue("Pause") != SimState.ToLong(old.Get(null, "Pause")))
                QueueSystemEvent("Pause", (uint)SimValue("Pause"));
            string key;
            if (_state.Sim.Values.TryGetValue("KeyPress", out key))
            {
                _state.Sim.Values.Remove("KeyPress");
                _state.Save();
                foreach (InputMapping mapping in _inputMappings)
                {
                    uint groupState;
                    if (string.Equals(mapping.Definition, key, StringComparison.OrdinalIgnoreCase) && _inputGroupStates.TryGetValue(mapping.GroupId, out groupState) && groupState != 0)
                    {
                        SIMCONNECT_RECV_EVENT data = new SIMCONNECT_RECV_EVENT { dwID = (uint)RecvId.EVENT, uEventID = mapping.DownEventId, dwData = mapping.DownValue };
                        _queue.Enqueue(() => OnRecvEvent?.Invoke(this, data));
                    }
                }
            }
            // "Event=<name> [data]": another client (a simulator plugin) transmits the named event, e.g. "Event=STB.SERVER_ONLINE 33619968".
            string simEvent;
            if (_state.Sim.Values.TryGetValue("Event", out simEvent))
            {
                _state.Sim.Values.Remove("Event");
                _state.Save();
                string[] parts = simEvent.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                uint eventId;
                if (parts.Length > 0 && _clientEvents.TryGetValue(parts[0], out eventId))
                {
                    SIMCONNECT_RECV_EVENT data = new SIMCONNECT_RECV_EVENT { dwID = (uint)RecvId.EVENT, uEventID = eventId, dwData = parts.Length > 1 ? (uint)SimState.ToLong(parts[1]) : 0 };
                    _queue.Enqueue(() => OnRecvEvent?.Invoke(this, data));
                }
            }
        }

        /// <summary>At the first dispatch: the open message, then the sim-start (when Sim is not 0) and pause events to their subscribers.</summary>
        private void QueueOpen()
        {
            List<Action> later = new List<Action>(_queue);
            _queue.Clear();
            uint[] application = Version("ApplicationVersion");
            uint[] simConnect = Version("SimConnectVersion");
            SIMCONNECT_RECV_OPEN open = new SIMCONNECT_RECV_OPEN
            {
                dwID = (uint)RecvId.OPEN,
                szApplicationName = _state.Get(null, "ApplicationName") ?? "",
                dwApplicationVersionMajor = application[0],
                dwApplicationVersionMinor = application[1],
                dwApplicationBuildMajor = application[2],
                dwApplicationBuildMinor = application[3],
                dwSimConnectVersionMajor = simConnect[0],
                dwSimConnectVersionMinor = simConnect[1],
                dwSimConnectBuildMajor = simConnect[2],
                dwSimConnectBuildMinor = simConnect[3]
            };
            _queue.Enqueue(() => OnRecvOpen?.Invoke(this, open));
            if (SimValue("Sim") != 0)
                QueueSystemEvent("SimStart", 0);
            QueueSystemEvent("Pause", (uint)SimValue("Pause"));
            foreach (Action message in later)
                _queue.Enqueue(message);
        }

        private void QueueSystemEvent(string systemEventName, uint dwData)
        {
            foreach (KeyValuePair<uint, string> subscription in _systemEvents)
            {
                if (!string.Equals(subscription.Value, systemEventName, StringComparison.OrdinalIgnoreCase))
                    continue;
                SIMCONNECT_RECV_EVENT data = new SIMCONNECT_RECV_EVENT { dwID = (uint)RecvId.EVENT, uEventID = subscription.Key, dwData = dwData };
                _queue.Enqueue(() => OnRecvEvent?.Invoke(this, data));
            }
        }

        private void QueueAddRemove(string systemEventName, SimObject simObject)
        {
            if (systemEventName == "ObjectRemoved")
                foreach (Subscription subscription in new List<Subscription>(_subscriptions.Values))
                    if (subscription.ObjectId == simObject.Id)
                        _subscriptions.Remove(subscription.RequestId);
            foreach (KeyValuePair<uint, string> subscription in _systemEvents)
            {
                if (!string.Equals(subscription.Value, systemEventName, StringComparison.OrdinalIgnoreCase))
                    continue;
                SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE data = new SIMCONNECT_RECV_EVENT_OBJECT_ADDREMOVE { dwID = (uint)RecvId.EVENT_OBJECT_ADDREMOVE, uEventID = subscription.Key, dwData = simObject.Id, eObjType = simObject.ObjectType };
                _queue.Enqueue(() => OnRecvEventObjectAddremove?.Invoke(this, data));
            }
        }

        private void QueueException(SIMCONNECT_EXCEPTION exception, uint sendId)
        {
            SIMCONNECT_RECV_EXCEPTION data = new SIMCONNECT_RECV_EXCEPTION { dwID = (uint)RecvId.EXCEPTION, dwException = (uint)exception, dwSendID = sendId };
            _queue.Enqueue(() => OnRecvException?.Invoke(this, data));
        }

        /// <summary>Queues the object's values for the request, unless it asks for changes only and none moved past its epsilon.</summary>
        private void QueueData(Subscription subscription, SimObject simObject, uint entry, uint outOf, bool byType)
        {
            Definition definition = _definitions[subscription.DefineId];
            string[] values = definition.Datums.ConvertAll(d => _state.Get(simObject, d.Name) ?? "").ToArray();
            if (subscription.ChangedOnly && subscription.LastValues != null && !Changed(definition, subscription.LastValues, values))
                return;
            subscription.LastValues = values;

            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            for (int i = 0; i < values.Length; i++)
                WriteDatum(writer, definition.Datums[i].Type, values[i]);
            byte[] bytes = stream.ToArray();
            int size = Math.Max(bytes.Length, Marshal.SizeOf(definition.StructType));
            IntPtr buffer = Marshal.AllocHGlobal(size);
            object dataStruct;
            try
            {
                Marshal.Copy(new byte[size], 0, buffer, size);
                Marshal.Copy(bytes, 0, buffer, bytes.Length);
                dataStruct = Marshal.PtrToStructure(buffer, definition.StructType);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            SIMCONNECT_RECV_SIMOBJECT_DATA data = byType ? new SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE { dwID = (uint)RecvId.SIMOBJECT_DATA_BYTYPE } : new SIMCONNECT_RECV_SIMOBJECT_DATA { dwID = (uint)RecvId.SIMOBJECT_DATA };
            data.dwRequestID = subscription.RequestId;
            data.dwObjectID = simObject.Id;
            data.dwDefineID = subscription.DefineId;
            data.dwentrynumber = entry;
            data.dwoutof = outOf;
            data.dwData = new object[] { dataStruct };
            if (byType)
                _queue.Enqueue(() => OnRecvSimobjectDataBytype?.Invoke(this, (SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE)data));
            else
                _queue.Enqueue(() => OnRecvSimobjectData?.Invoke(this, data));
        }

        private static bool Changed(Definition definition, string[] before, string[] now)
        {
            for (int i = 0; i < now.Length; i++)
            {
                Datum datum = definition.Datums[i];
                if (datum.Type < SIMCONNECT_DATATYPE.STRING8)
                {
                    if (Math.Abs(SimState.ToDouble(now[i]) - SimState.ToDouble(before[i])) > datum.Epsilon)
                        return true;
                }
                else if (now[i] != before[i])
                {
                    return true;
                }
            }
            return false;
        }

        private void CreateAircraft(Enum RequestID, Dictionary<string, string> values)
        {
            lock (_sync)
            {
                uint id = 1;
                foreach (SimObject existing in _state.Objects)
                    id = Math.Max(id, existing.Id + 1);
                SimObject simObject = new SimObject { Kind = "aircraft", Id = id };
                foreach (KeyValuePair<string, string> value in values)
                    simObject.Values[value.Key] = value.Value;
                _state.Objects.Add(simObject);
                _state.Save();
                QueueAddRemove("ObjectAdded", simObject);
                SIMCONNECT_RECV_ASSIGNED_OBJECT_ID data = new SIMCONNECT_RECV_ASSIGNED_OBJECT_ID { dwID = (uint)RecvId.ASSIGNED_OBJECT_ID, dwRequestID = Id(RequestID), dwObjectID = id };
                _queue.Enqueue(() => OnRecvAssignedObjectId?.Invoke(this, data));
            }
            Post(null);
        }

        /// <summary>Metres between the object and the user aircraft (PLANE LATITUDE / PLANE LONGITUDE in degrees); 0 when either has no position.</summary>
        private double DistanceFromUser(SimObject simObject)
        {
            SimObject user = _state.User;
            if (user == null || !user.Values.ContainsKey("PLANE LATITUDE") || !simObject.Values.ContainsKey("PLANE LATITUDE"))
                return 0;
            double toRadians = Math.PI / 180;
            double lat1 = SimState.ToDouble(user.Values["PLANE LATITUDE"]) * toRadians;
            double lat2 = SimState.ToDouble(simObject.Values["PLANE LATITUDE"]) * toRadians;
            double dLon = (SimState.ToDouble(_state.Get(simObject, "PLANE LONGITUDE")) - SimState.ToDouble(_state.Get(user, "PLANE LONGITUDE"))) * toRadians;
            double a = Math.Pow(Math.Sin((lat2 - lat1) / 2), 2) + Math.Cos(lat1) * Math.Cos(lat2) * Math.Pow(Math.Sin(dLon / 2), 2);
            return 2 * 6371000 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }

        private Definition GetDefinition(Enum defineId)
        {
            Definition definition;
            if (!_definitions.TryGetValue(Id(defineId), out definition))
                _definitions[Id(defineId)] = definition = new Definition();
            return definition;
        }

        private long SimValue(string name)
        {
            return SimState.ToLong(_state.Get(null, name));
        }

        /// <summary>"5.3.17.28160" from the [sim] block as four numbers.</summary>
        private uint[] Version(string name)
        {
            uint[] parts = new uint[4];
            string[] text = (_state.Get(null, name) ?? "").Split('.');
            for (int i = 0; i < parts.Length && i < text.Length; i++)
                uint.TryParse(text[i], out parts[i]);
            return parts;
        }

        private static uint Id(Enum value)
        {
            return unchecked((uint)Convert.ToInt64(value));
        }

        /// <summary>Bytes a datum takes in the struct.</summary>
        private static int DatumSize(SIMCONNECT_DATATYPE type)
        {
            switch (type)
            {
                case SIMCONNECT_DATATYPE.INT32:
                case SIMCONNECT_DATATYPE.FLOAT32: return 4;
                case SIMCONNECT_DATATYPE.INT64:
                case SIMCONNECT_DATATYPE.FLOAT64: return 8;
                case SIMCONNECT_DATATYPE.STRING8: return 8;
                case SIMCONNECT_DATATYPE.STRING32: return 32;
                case SIMCONNECT_DATATYPE.STRING64: return 64;
                case SIMCONNECT_DATATYPE.STRING128: return 128;
                default: return 256;
            }
        }

        private static void WriteDatum(BinaryWriter writer, SIMCONNECT_DATATYPE type, string value)
        {
            switch (type)
            {
                case SIMCONNECT_DATATYPE.INT32: writer.Write(unchecked((int)SimState.ToLong(value))); break;
                case SIMCONNECT_DATATYPE.INT64: writer.Write(SimState.ToLong(value)); break;
                case SIMCONNECT_DATATYPE.FLOAT32: writer.Write((float)SimState.ToDouble(value)); break;
                case SIMCONNECT_DATATYPE.FLOAT64: writer.Write(SimState.ToDouble(value)); break;
                default:
                    byte[] text = new byte[DatumSize(type)];
                    byte[] encoded = Encoding.Default.GetBytes(value);
                    Array.Copy(encoded, text, Math.Min(encoded.Length, text.Length - 1));
                    writer.Write(text);
                    break;
            }
        }

        private static string ReadDatum(BinaryReader reader, SIMCONNECT_DATATYPE type)
        {
            switch (type)
            {
                case SIMCONNECT_DATATYPE.INT32: return reader.ReadInt32().ToString(CultureInfo.InvariantCulture);
                case SIMCONNECT_DATATYPE.INT64: return reader.ReadInt64().ToString(CultureInfo.InvariantCulture);
                case SIMCONNECT_DATATYPE.FLOAT32: return reader.ReadSingle().ToString("R", CultureInfo.InvariantCulture);
                case SIMCONNECT_DATATYPE.FLOAT64: return reader.ReadDouble().ToString("R", CultureInfo.InvariantCulture);
                default:
                    byte[] text = reader.ReadBytes(DatumSize(type));
                    int end = Array.IndexOf(text, (byte)0);
                    return Encoding.Default.GetString(text, 0, end < 0 ? text.Length : end);
            }
        }

        /// <summary>Appends "Method|argument|..." to the log file; enums by name, structs as field=value pairs.</summary>
        private void Log(string method, params object[] arguments)
        {
            if (string.IsNullOrEmpty(_logPath))
                return;
            StringBuilder line = new StringBuilder(method);
            foreach (object argument in arguments)
            {
                line.Append('|');
                if (argument != null && argument.GetType().IsValueType && !argument.GetType().IsPrimitive && !(argument is Enum) && !(argument is Guid))
                {
                    List<string> fields = new List<string>();
                    foreach (FieldInfo field in argument.GetType().GetFields())
                        fields.Add(field.Name + "=" + Convert.ToString(field.GetValue(argument), CultureInfo.InvariantCulture));
                    line.Append(string.Join(";", fields));
                }
                else
                {
                    line.Append(Convert.ToString(argument, CultureInfo.InvariantCulture));
                }
            }
            lock (_sync)
                File.AppendAllText(_logPath, line + Environment.NewLine);
        }
    }
}
