using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Windows.Forms;

using LockheedMartin.Prepar3D.SimConnect;

using PELRENIX.Simulator.Objects;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.STB.Utilities;

namespace StbDataTransport
{
    /// <summary>
    /// The STB Data Server (STB-DS) window. It hosts the data service for remote STB clients, shows
    /// the service state and how many requests of each type were served, and carries out the
    /// simulator commands (View AI, load a flight plan, create an airborne AI) that remote clients
    /// send through the service. The service reaches this window only through UiBroker.
    /// </summary>
    public partial class StbDataServer : Form
    {
        #region Definitions
        /// <summary>
        /// One counter per kind of service request; the service raises the matching one through
        /// UiBroker.IncrementCounter.
        /// </summary>
        public enum COUNTER_TYPES
        {
            UT2_FLIGHT_DATA,
            UT2_AIRBOURNE_GROUP,
            UT2_GROUND_GROUP,
            UT2_PREDICTIONS,
            AIRPORTS,
            PARKING,
            SCHEDULES
        }

        /// <summary>
        /// Request ids for the simulator. They sit above the simulator object id range
        /// (1..2999999999) and the STB request id range (3000000000..3999999999), so a reply can
        /// never be taken for a created AI.
        /// </summary>
        private enum DATA_REQUESTS : uint
        {
            VIEW_AI_AIRCRAFT_LIST = 4002000000,
            LOAD_FLIGHT_PLAN,
            PAUSE_STATE
        }

        private enum DATA_DEFINITIONS : uint
        {
            AI_VIEW_LIST = 1
        }

        /// <summary>
        /// Client events mapped to simulator events, plus the pause system event (20012 as in the
        /// client).
        /// </summary>
        private enum SYSTEM_EVENTS : uint
        {
            PAUSE = 20012,
            PAUSE_SET = 20100,
            PAUSE_OFF,
            AXIS_PAN_SET,
            AXIS_PAN_DECREASE_SET
        }

        private enum GROUP : uint
        {
            DEFAULT = 1
        }

        /// <summary>
        /// The request id a remote client gives for an airborne AI is passed to the simulator as
        /// the creation request id and comes back with the new object id.
        /// </summary>
        private enum STB_CREATED_AI : uint
        {
        }

        /// <summary>
        /// Only the object ids of the by-type reply are used, so one small datum is enough.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct AI_VIEW_ENTRY
        {
            public int onGround;
        }

        private const int WM_USER_SIMCONNECT = 0x402;
        private const string LEGACY_AI_CAMERA_TITLE = "AI Planes";
        #endregion

        #region Attributes
        private readonly string[] _args;
        private readonly UiBroker _broker = UiBroker.Instance;
        private readonly Dictionary<COUNTER_TYPES, uint> _counters = new Dictionary<COUNTER_TYPES, uint>();
        private ServiceManager _serviceManager;
        private StbDsExceptionHandler _exceptionHandler;
        private CompilationManager _compilationManager;

        private SimConnect _simconnect = null;
        private readonly SimulatorState _simState = new SimulatorState();
        private AiViewer _aiViewer;
        #endregion

        #region Construction
        public StbDataServer(string[] args)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbDataServer.ctor args:{0}", string.Join(" ", args ?? new string[0]));

            _args = args;
            InitializeComponent();
            Text = string.Format("{0} for {1}", Application.ProductName, FlightSimulator.GetSimulatorName());
            versionLabel.Text = "Version " + VRMF.getVersion().ToString();

            // Unhandled exceptions are reported with this window as owner.
            _exceptionHandler = new StbDsExceptionHandler();
            _exceptionHandler.SetForm(this);
            Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(_exceptionHandler.OnThreadException);
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(_exceptionHandler.OnUnhandledException);

            foreach (COUNTER_TYPES counter in Enum.GetValues(typeof(COUNTER_TYPES)))
                _counters[counter] = 0;

            // The broker raises its events without a null check, so every one is subscribed
            // before the window attaches itself.
            _broker.SendDialogueEvent += new UiBroker.UiDialogueEventHandler(HandleDialogue);
            _broker.SendIncrementEvent += new UiBroker.UiIncrementEventHandler(HandleIncrementCounter);
            _broker.SendViewAiEvent += new UiBroker.ViewAiEventHandler(HandleViewAi);
            _broker.SendLoadAiFlightPlanEvent += new UiBroker.LoadAiFlightPlanEventHandler(HandleLoadAiFlightPlan);
            _broker.SendCreateAirbourneAiEvent += new UiBroker.CreateAirbourneAiEventHandler(HandleCreateAirbourneAi);
            _broker.stbDs = this;

            _aiViewer = new AiViewer(_simState, SendFsPause, SendFsResume, RequestViewAiList, ActivateLegacyAiCamera, CycleViewBackwards, CycleViewForward);

            OpenCaches();
            _serviceManager = new ServiceManager();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbDataServer.ctor");
        }
        #endregion

        #region Form events
        private void StbDataServer_Load(object sender, EventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbDataServer_Load");

            // The setup wizard runs once per user, before the service starts, as it may compile
            // the airport database the service hands out.
            StbFamilyRegistry registry = RegistryFactory.Vend();
            if (!registry.IsSet(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun))
                RunConfigWizard();

            StartService();

            // Started with the simulator, STB-DS keeps out of the way on the taskbar.
            try
            {
                if (new PELRENIX.STB.ExeConfigurator.StbDsExeConfigFile().AutoMinimize)
                    WindowState = FormWindowState.Minimized;
            }
            catch (InvalidOperationException ex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer_Load: {0}", ex.Message);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbDataServer_Load");
        }

        private void StbDataServer_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbDataServer_FormClosed");

            _broker.stbDs = null;
            StopService();
            CloseSimConnect();
            CacheManager.Instance.CloseCaches();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbDataServer_FormClosed");
            TraceLogEx.Close();
        }

        /// <summary>
        /// The window lets go of what it hooked up in its constructor: the broker's events, the
        /// exception handler and the simulator connection.
        /// </summary>
        private void ReleaseProgramHooks()
        {
            _broker.stbDs = null;
            _broker.SendDialogueEvent -= HandleDialogue;
            _broker.SendIncrementEvent -= HandleIncrementCounter;
            _broker.SendViewAiEvent -= HandleViewAi;
            _broker.SendLoadAiFlightPlanEvent -= HandleLoadAiFlightPlan;
            _broker.SendCreateAirbourneAiEvent -= HandleCreateAirbourneAi;
            Application.ThreadException -= _exceptionHandler.OnThreadException;
            AppDomain.CurrentDomain.UnhandledException -= _exceptionHandler.OnUnhandledException;
            if (_simconnect != null)
            {
                _simconnect.Dispose();
                _simconnect = null;
            }
        }

        private void startStopButton_Click(object sender, EventArgs e)
        {
            if (_serviceManager.GetState() == CommunicationState.Opened)
                StopService();
            else
                StartService();
        }

        private void wizardMenuItem_Click(object sender, EventArgs e)
        {
            RunConfigWizard();
        }

        private void compileMenuItem_Click(object sender, EventArgs e)
        {
            CompileAirportsDatabase();
        }

        private void exitMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }
        #endregion

        #region Service
        private void StartService()
        {
            // A closed or faulted host cannot be opened again, so a fresh manager is made.
            if (_serviceManager.GetState() != CommunicationState.Created)
                _serviceManager = new ServiceManager();

            try
            {
                _serviceManager.Start();
            }
            catch (Exception ex)
            {
                // Start has already shown the reason.
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.StartService: {0}", ex.Message);
            }
            ShowServiceState();
        }

        private void StopService()
        {
            try
            {
                _serviceManager.Stop();
            }
            catch (Exception ex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.StopService: {0}", ex.Message);
            }
            if (!IsDisposed)
                ShowServiceState();
        }

        private void ShowServiceState()
        {
            CommunicationState state = _serviceManager.GetState();
            serviceStateValue.Text = state.ToString();
            startStopButton.Text = (state == CommunicationState.Opened) ? "Stop Service" : "Start Service";
        }
        #endregion

        #region Airport database
        /// <summary>
        /// Opens the compiled airport, parking and schedule caches that the service reads. Without
        /// a compiled database they stay closed and the service answers "no store".
        /// </summary>
        private void OpenCaches()
        {
            try
            {
                CacheManager.Instance.OpenCaches(false);
                databaseStateValue.Text = "Available";
            }
            catch (Exception ex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.OpenCaches: {0}", ex.Message);
                databaseStateValue.Text = "Not compiled";
            }
        }

        private void CloseCaches()
        {
            try
            {
                CacheManager.Instance.CloseCaches();
            }
            catch (Exception ex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.CloseCaches: {0}", ex.Message);
            }
            databaseStateValue.Text = "Closed";
        }

        private void CompileAirportsDatabase()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbDataServer.CompileAirportsDatabase()");

            // The service reads the manager to tell clients a compile is running.
            if (_compilationManager == null || _compilationManager.IsDisposed)
            {
                _compilationManager = new CompilationManager(false, StbDsConfigFile.Instance.traceSchedule);
                _compilationManager.CompilationEnded += new CompilationManager.StringEventHandler(HandleAirportCompilationEnded);
                CompilationBroker.Instance.compilationManager = _compilationManager;
            }

            // The caches are closed only once the compile has been accepted, as the compiler
            // rewrites their files.
            if (_compilationManager.Compile(this, new Action(CloseCaches)))
                databaseStateValue.Text = "Compiling";

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbDataServer.CompileAirportsDatabase()");
        }

        private void HandleAirportCompilationEnded(string msg)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< StbDataServer.HandleAirportCompilationEnded() msg:{0}", msg);
            // As in the client, anything but "OK" is shown as the error.
            if (msg != null && msg != CompilationManager.SUCCESS_MESSAGE)
                Language.Dialogue(msg, Language.MsgSeverity.Error, this);
            OpenCaches();
        }

        /// <summary>
        /// Runs the two-step setup wizard. Its compile step rewrites the cache files, so the caches
        /// are closed while it runs.
        /// </summary>
        private void RunConfigWizard()
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbDataServer.RunConfigWizard()");

            CloseCaches();
            Wizard.WizardManager wizard = new Wizard.WizardManager(this);
            wizard.Show();
            Wizard.WizardManager.Outcome outcome = wizard.GetOutcome();
            if (outcome == Wizard.WizardManager.Outcome.Deployed)
                RegistryFactory.Vend().Set(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
            OpenCaches();

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("< StbDataServer.RunConfigWizard() outcome:{0}", outcome);
        }
        #endregion

        #region UiBroker events
        /// <summary>
        /// The broker raises its events on service threads; the work is moved to the window's
        /// thread, which also owns the SimConnect connection.
        /// </summary>
        private void RunOnUiThread(MethodInvoker action)
        {
            if (IsDisposed)
                return;
            if (InvokeRequired)
                BeginInvoke(action);
            else
                action();
        }

        private void HandleDialogue(string text)
        {
            RunOnUiThread(delegate
            {
                AddMessage(text);
                Language.Dialogue(text, Language.MsgSeverity.Error, this);
            });
        }

        private void HandleIncrementCounter(COUNTER_TYPES counterType)
        {
            RunOnUiThread(delegate
            {
                _counters[counterType]++;
                ShowCounters();
            });
        }

        private void ShowCounters()
        {
            airportsCounterValue.Text = _counters[COUNTER_TYPES.AIRPORTS].ToString();
            parkingCounterValue.Text = _counters[COUNTER_TYPES.PARKING].ToString();
            schedulesCounterValue.Text = _counters[COUNTER_TYPES.SCHEDULES].ToString();
        }

        private void HandleViewAi(uint simObjectId)
        {
            RunOnUiThread(delegate
            {
                if (!IsSimConnected())
                    return;
                AddMessage(string.Format("View AI request for AI #{0}.", simObjectId));
                _aiViewer.RequestView(simObjectId);
            });
        }

        /// <summary>
        /// Builds the flight plan file here, where the simulator can read it, and loads it into
        /// the AI, as the client does for a local simulator.
        /// </summary>
        private void HandleLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt)
        {
            RunOnUiThread(delegate
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbDataServer.HandleLoadAiFlightPlan() simObjectId:{0}, dep:{1}, arr:{2}, alt:{3}", simObjectId, departureIcao, arrivalIcao, cruiseAlt);
                if (!IsSimConnected())
                    return;
                try
                {
                    CacheManager cacheManager = CacheManager.Instance;
                    Airport departureAirport = cacheManager.airports.Get(departureIcao, true);
                    Airport arrivalAirport = cacheManager.airports.Get(arrivalIcao, true);

                    string filepath = FlightPlanner.FormatFlightPlanPath(simObjectId);
                    FlightPlanner fp = new FlightPlanner(departureAirport, arrivalAirport, cruiseAlt);
                    fp.CreateXmlPlan(filepath);
                    _simconnect.AISetAircraftFlightPlan(simObjectId, GetFlightPlan(filepath), DATA_REQUESTS.LOAD_FLIGHT_PLAN);
                    AddMessage(string.Format("Flight plan {0} to {1} loaded for AI #{2}.", departureIcao, arrivalIcao, simObjectId));
                }
                catch (Exception ex)
                {
                    AddMessage(string.Format("Flight plan for AI #{0} failed: {1}", simObjectId, ex.Message));
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.HandleLoadAiFlightPlan: {0}", ex);
                }
            });
        }

        /// <summary>
        /// Rebuilds the client's plan against this machine's airport cache, writes it and asks the
        /// simulator for the aircraft. The new object id arrives in OnRecvAssignedObjectId and is
        /// then collected by the client through GetStbDsCreatedAiId.
        /// </summary>
        private void HandleCreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan)
        {
            RunOnUiThread(delegate
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("> StbDataServer.HandleCreateAirbourneAi() requestId:{0}, title:{1}, reg:{2}, flightNumber:{3}", requestId, title, registration, flightNumber);
                if (!IsSimConnected())
                    return;
                try
                {
                    FlightPlanner planner = new FlightPlanner(CacheManager.Instance.airports, plan);
                    string flightPlanPath = FlightPlanner.FormatFlightPlanPath(requestId);
                    planner.CreateXmlPlan(flightPlanPath);

                    STB_CREATED_AI request = (STB_CREATED_AI)Enum.ToObject(typeof(STB_CREATED_AI), requestId);
                    _simconnect.AICreateEnrouteATCAircraft(title, registration, flightNumber, GetFlightPlan(flightPlanPath), plan.position, false, request);
                    AddMessage(string.Format("Create AI request {0} for {1} ({2}) sent to the simulator.", requestId, registration, title));
                }
                catch (Exception ex)
                {
                    AddMessage(string.Format("Create AI request {0} failed: {1}", requestId, ex.Message));
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.HandleCreateAirbourneAi: {0}", ex);
                }
            });
        }

        private void AddMessage(string text)
        {
            messageList.Items.Insert(0, string.Format("{0:HH:mm:ss} {1}", DateTime.Now, text));
        }
        #endregion

        #region SimConnect
        /// <summary>
        /// Connects to the simulator on first use. A missing simulator is reported in the message
        /// list and the request is dropped.
        /// </summary>
        private bool IsSimConnected()
        {
            if (_simconnect != null)
                return true;

            try
            {
                _simconnect = new SimConnect(Application.ProductName, Handle, WM_USER_SIMCONNECT, null, 0);
                ConfigureSimConnect();
                simStateValue.Text = "Connected";
                return true;
            }
            catch (COMException ex)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.IsSimConnected: {0}", ex.Message);
                _simconnect = null;
                simStateValue.Text = "Not available";
                AddMessage(string.Format("{0} is not available, the request was not carried out.", FlightSimulator.GetSimulatorName()));
                return false;
            }
        }

        private void ConfigureSimConnect()
        {
            _simconnect.OnRecvQuit += SimConnect_OnRecvQuit;
            _simconnect.OnRecvException += SimConnect_OnRecvException;
            _simconnect.OnRecvEvent += SimConnect_OnRecvEvent;
            _simconnect.OnRecvSimobjectDataBytype += SimConnect_OnRecvSimobjectDataBytype;
            _simconnect.OnRecvAssignedObjectId += SimConnect_OnRecvAssignedObjectId;

            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.PAUSE_SET, "PAUSE_SET");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.PAUSE_OFF, "PAUSE_OFF");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AXIS_PAN_SET, "AXIS_PAN_SET");
            _simconnect.MapClientEventToSimEvent(SYSTEM_EVENTS.AXIS_PAN_DECREASE_SET, "AXIS_PAN_DECREASE_SET");
            _simconnect.SubscribeToSystemEvent(SYSTEM_EVENTS.PAUSE, "Pause");

            _simconnect.AddToDataDefinition(DATA_DEFINITIONS.AI_VIEW_LIST, "SIM ON GROUND", "bool", SIMCONNECT_DATATYPE.INT32, 0.0f, SimConnect.SIMCONNECT_UNUSED);
            _simconnect.RegisterDataDefineStruct<AI_VIEW_ENTRY>(DATA_DEFINITIONS.AI_VIEW_LIST);
        }

        private void CloseSimConnect()
        {
            if (_simconnect != null)
            {
                _simconnect.Dispose();
                _simconnect = null;
            }
            if (!IsDisposed)
                simStateValue.Text = "Not connected";
        }

        /// <summary>
        /// SimConnect posts this message to the window when replies are waiting.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_USER_SIMCONNECT)
            {
                try
                {
                    if (_simconnect != null)
                        _simconnect.ReceiveMessage();
                }
                catch (COMException ex)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.DefWndProc: {0}", ex.Message);
                    CloseSimConnect();
                }
            }
            else
                base.DefWndProc(ref m);
        }

        private void SimConnect_OnRecvQuit(SimConnect sender, SIMCONNECT_RECV data)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< StbDataServer.SimConnect_OnRecvQuit");
            CloseSimConnect();
        }

        private void SimConnect_OnRecvException(SimConnect sender, SIMCONNECT_RECV_EXCEPTION data)
        {
            string msg = string.Format("SimConnect exception {0}, send id {1}.", Enum.ToObject(typeof(SIMCONNECT_EXCEPTION), data.dwException), data.dwSendID);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("StbDataServer.SimConnect_OnRecvException: {0}", msg);
            AddMessage(msg);
        }

        private void SimConnect_OnRecvEvent(SimConnect sender, SIMCONNECT_RECV_EVENT recEvent)
        {
            if (recEvent.uEventID == (uint)SYSTEM_EVENTS.PAUSE)
                _simState.ChangePauseState(recEvent.dwData);
        }

        private void SimConnect_OnRecvSimobjectDataBytype(SimConnect sender, SIMCONNECT_RECV_SIMOBJECT_DATA_BYTYPE data)
        {
            SIMCONNECT_RECV_SIMOBJECT_DATA objectData = (SIMCONNECT_RECV_SIMOBJECT_DATA)data;
            if (objectData.dwRequestID == (uint)DATA_REQUESTS.VIEW_AI_AIRCRAFT_LIST)
                _aiViewer.HandleListCallback(objectData.dwentrynumber, objectData.dwoutof, objectData.dwObjectID);
        }

        /// <summary>
        /// The request id of a created AI is the client's request id; the pair is kept until the
        /// client collects it.
        /// </summary>
        private void SimConnect_OnRecvAssignedObjectId(SimConnect sender, SIMCONNECT_RECV_ASSIGNED_OBJECT_ID data)
        {
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write(">< StbDataServer.SimConnect_OnRecvAssignedObjectId requestId:{0}, objectId:{1}", data.dwRequestID, data.dwObjectID);
            _broker.AddCreatedAiData(data.dwRequestID, data.dwObjectID);
            AddMessage(string.Format("AI #{0} created for request {1}.", data.dwObjectID, data.dwRequestID));
        }

        private void SendFsPause()
        {
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.PAUSE_SET, 1, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void SendFsResume()
        {
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.PAUSE_OFF, 0, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void RequestViewAiList()
        {
            _simconnect.RequestDataOnSimObjectType(DATA_REQUESTS.VIEW_AI_AIRCRAFT_LIST, DATA_DEFINITIONS.AI_VIEW_LIST, 200000, SIMCONNECT_SIMOBJECT_TYPE.AIRCRAFT);
        }

        private void ActivateLegacyAiCamera()
        {
            _simconnect.ChangeView(LEGACY_AI_CAMERA_TITLE);
        }

        private void CycleViewForward()
        {
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.AXIS_PAN_SET, 0, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        private void CycleViewBackwards()
        {
            _simconnect.TransmitClientEvent(SimConnect.SIMCONNECT_OBJECT_ID_USER, SYSTEM_EVENTS.AXIS_PAN_DECREASE_SET, 0, GROUP.DEFAULT, SIMCONNECT_EVENT_FLAG.GROUPID_IS_PRIORITY);
        }

        /// <summary>
        /// The simulator is given the folder and file name of a plan, as the client does.
        /// </summary>
        private static string GetFlightPlan(string path)
        {
            int indexFirstBackSlash = path.LastIndexOf('\\');
            if (indexFirstBackSlash < 1)
                return path;
            int indexLastBackSlash = path.LastIndexOf('\\', indexFirstBackSlash - 1);
            return path.Substring(indexLastBackSlash + 1);
        }
        #endregion
    }
}
