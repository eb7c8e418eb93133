/*
 * Holds the shared state and the start-up sequence of the main traffic-board form, which lists AI
 * flights for a selected airport in two grids and drives the simulator through methods that
 * subclasses must implement. The abstract members are the form's only route to the simulator, and
 * the constructor calls one of them, TestSubClass, before anything else. The constructor then
 * builds the grids, views, sort keys and AI viewer, and applies any working-directory override.
 * Next it loads settings, airline data, callsign overrides, column headings and state
 * translations. It closes the loading popup and, when auto-connect is on and no compilation is
 * running, raises the connect handler.
 */
using PELRENIX.STB.ClientInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.ServiceModel;

using PELRENIX.STB.Utilities;
using static PELRENIX.STB.Utilities.FsTime;
using PELRENIX.STB.Messages;
using PELRENIX.Simulator.Objects;
using static PELRENIX.Simulator.Objects.Aircraft;
using static PELRENIX.Simulator.Objects.Airport;
using static PELRENIX.Simulator.Objects.Flights;
using PELRENIX.FSRadio;

using PELRENIX.STB.Deployer;
using ExternalSharing;
using Ut2Interface;
using static PELRENIX.STB.Utilities.FlightIdRange;

namespace PELRENIX.STB.Client
{
    #region Definitions

    public abstract partial class STBClient : System.Windows.Forms.Form
    {
        /// <summary>
        /// Layout spacings in pixels, stored as readonly instance fields because
        /// System.Drawing.Size is a struct and so cannot be a C# const.
        /// </summary>
        private readonly System.Drawing.Size CONTROL_MARGIN = new System.Drawing.Size(2, 2);
        private readonly System.Drawing.Size GROUP_MARGIN = new System.Drawing.Size(10, 5);
        private readonly System.Drawing.Size BUTTON_BORDER = new System.Drawing.Size(4, 4);
        private readonly System.Drawing.Size INDICATOR_BORDER = new System.Drawing.Size(2, 2);
        private readonly System.Drawing.Size WINDOW_SPACER = new System.Drawing.Size(5, 5);

        /// <summary>
        /// These three user messages differ only in the command named (Follow, Shadow or Chase AI),
        /// and each points to the same Settings Notebook checkbox that lifts the restriction for
        /// non-BGL flights.
        /// </summary>
        private const string NON_BGL_FOLLOW_AI_MSG = "The flight you have selected for Follow AI was not created from a simulator traffic schedule file (BGL).  Follow AI may not work correctly for non-BGL flights and is disabled for the flight you have chosen.\r\n\r\nIf you wish to enable Follow AI for non-BGL flights, please check 'Enable the Follow AI, Shadow AI and Chase AI commands for non-BGL flights' on the 'Commands' tab of the Settings Notebook.";
        private const string NON_BGL_SHADOW_AI_MSG = "The flight you have selected for Shadow AI was not created from a simulator traffic schedule file (BGL).  Shadow AI may not work correctly for non-BGL flights and is disabled for the flight you have chosen.\r\n\r\nIf you wish to enable Shadow AI for non-BGL flights, please check 'Enable the Follow AI, Shadow AI and Chase AI commands for non-BGL flights' on the 'Commands' tab of the Settings Notebook.";
        private const string NON_BGL_CHASE_AI_MSG = "The flight you have selected for Chase AI was not created from a simulator traffic schedule file (BGL).  Chase AI may not work correctly for non-BGL flights and is disabled for the flight you have chosen.\r\n\r\nIf you wish to enable Chase AI for non-BGL flights, please check 'Enable the Follow AI, Shadow AI and Chase AI commands for non-BGL flights' on the 'Commands' tab of the Settings Notebook.";

        /// <summary>
        /// Required level of the companion data server, kept as a dotted string rather than a
        /// numeric type.
        /// </summary>
        private const string REQUIRED_STBDS_LEVEL = "5.0.2022.22700";

        /// <summary>
        /// Both user-aircraft objects are created eagerly, so they are never null once the form
        /// exists.
        /// </summary>
        private UserAircraft _userAircraft = new UserAircraft();                    // information about the user aircraft
        private UserAircraft.FS_STATE _userStateGroup = new UserAircraft.FS_STATE(); // grouping of user state data variables (for initialising them)
        /// <summary>
        /// Starts null; the constructor later calls _ds.Close() unconditionally, so _ds must have
        /// been assigned by some earlier step of the constructor or that call throws.
        /// </summary>
        private AppLoading _ds = null;                                              // popup window while the client loads

        /// <summary>
        /// Kept as a tolerance so that small differences between compared simulator times are still
        /// accepted.
        /// </summary>
        private const uint VERIFY_TIME_TOLERANCE = 300; // must be able to handle FS delta

        /// <summary>
        /// Relative paths, so they resolve against the process working directory, which the
        /// constructor may change through overrideCurrentDirectory.
        /// </summary>
        private const string DEFAULT_AIRLINE_LOGO_DIRECTORY = @"logos\Airline";
        private const string DEFAULT_AIRPORT_LOGO_DIRECTORY = @"logos\Airport";
       
        private const uint PREDICTION_REFRESH_TIME = 900;           // every 15 minutes

        /// <summary>
        /// Sized from MAX_MESSAGES, which is declared further down; this is legal because a const
        /// is fixed at compile time, so the array always has 10 slots.
        /// </summary>
        private string[] _messages = new string[MAX_MESSAGES];      // most recent actions
        /// <summary>
        /// Relative like the logo directories, so it also depends on the working directory in force
        /// when it is used.
        /// </summary>
        private const string DATA_PATH = "Data";                    // default directory
        private const string EXCLUDED_AIRPORTS_FILE = @"ExcludedAirports.txt";

        /// <summary>
        /// A byte const, so the message history can hold at most 255 entries whatever value is
        /// chosen here.
        /// </summary>
        private const byte MAX_MESSAGES = 10;

        private Color ENABLED_BACK_COLOR = Color.White;

        /// <summary>
        /// Set while the user is typing in the airport box, so that search typing can be told apart
        /// from a finished selection.
        /// </summary>
        private bool _airportTyping = false;                        // true if a search request is being made in the airport selection box

        private PELRENIX.STB.Utilities.FsTime.SIM_TIME _simTime;         // simulator time structure

        protected string _simLocalTimeHHMM;                         // the Flight Sim's time of day in local time in HH:MM format 
        /// <summary>
        /// 300 seconds is 5 minutes, so the duplicate-flight rule works within a 5-minute window.
        /// </summary>
        private const uint DUPLICATE_FLIGHT_TIME_DELTA = 300;       // seconds

        /// <summary>
        /// 600 seconds, a 10-minute window for looking ahead for predicted delays.
        /// </summary>
        private const uint PREDICTED_DELAY_WINDOW = 600;            // seconds in which to look for delays

        private PELRENIX.Simulator.Objects.Flights.PREDICTED_FLIGHT_TIMERS _predictionTimers;
        /// <summary>
        /// Unsigned counter starting at zero.
        /// </summary>
        private uint _predictedFlightCount = 0;

        protected StbSimConnect.FS_CONNECTION_STATE _fsConnectionState;   // the current connection state
        /// <summary>
        /// Starts as NO_VALUE rather than a real run state, so the first state actually reported is
        /// always treated as a change.
        /// </summary>
        protected StbSimConnect.SIMULATOR_RUN_STATE _simRunState = StbSimConnect.SIMULATOR_RUN_STATE.NO_VALUE;   // the simulator active state
        protected bool _ignoreSimStart = false;

        protected string _fsVersion;
        protected PELRENIX.Simulator.Objects.SimulatorState _simState = new PELRENIX.Simulator.Objects.SimulatorState();

        /// <summary>
        /// Both are absolute zulu seconds; a point in the week minus _simWeekStartAbsZuluTime gives
        /// an offset between 0 and 604,800 seconds.
        /// </summary>
        private long _simDayStartAbsZuluTime;                                       // 00:00 in sim start day in absolute zulu seconds
        private long _simWeekStartAbsZuluTime;                                      // 00:00 in sim start week in absolute zulu seconds
        private int _simAbsZuluDayMinutes;
        private int _simAbsZuluWeekMinutes;

        /// <summary>
        /// False until a server connection is confirmed elsewhere; nothing in the constructor sets
        /// it.
        /// </summary>
        protected bool _STBServerOnline = false;
        protected bool _crashDetectionEnabled = false;

        private int _simWeekDayL;

        private PELRENIX.Simulator.Objects.TrafficSettings _simTrafficSettings = new TrafficSettings(101);

        private DataTable _aiDataTable;

        /// <summary>
        /// Default direction used when a grid sort is first applied.
        /// </summary>
        private const ListSortDirection DEFAULT_SORT_ORDER = ListSortDirection.Ascending;

        protected AiViewer _aiViewer;

        private DataTable _airlineLogoCache;

        private CompilationManager _compilationManager = null;

        /// <summary>
        /// Id of the AI object last selected in a grid, kept as uint to match the uint object ids
        /// that the abstract simulator methods take.
        /// </summary>
        private uint _selectedObjectID;
        private uint _replacementObjectID;
        private int _selectedColumnIndex;
        private WORLD_COORDINATES_ALTITUDE_SPEED _rtbCoordinates;
        private COMPLEX_VECTOR _rtbVector;
        
        /// <summary>
        /// Byte-sized index fields, one for each AI command named in the field, so each can hold
        /// only values from 0 to 255.
        /// </summary>
        private byte _returnToBaseIndex;
        private byte _chaseIndex;
        private byte _followIndex;
        private byte _viewAIIndex;
        private byte _slewAIIndex;
        private byte _departNowIndex;
        private byte _approachNowIndex;
        private byte _deleteAIIndex;
        private byte _returnToCockpitIndex;
        private byte _listenToAIIndex;
        private byte _lockCom1Index;
        private byte _aiRadioOffIndex;
        private byte _arriveNowIndex;
        private byte _shadowAIIndex;

        /// <summary>
        /// Null means no airport is selected; the constructor calls ClearSelectedAirport before
        /// loading settings-driven data.
        /// </summary>
        private string _selectedAirportCode = null;

        /// <summary>
        /// Shared singleton instance, not a per-form cache.
        /// </summary>
        private CacheManager _cacheManager = CacheManager.Instance;
        /// <summary>
        /// Keyed by string, so each key maps to exactly one airline configuration; the constructor
        /// fills both dictionaries through StbFileHelper.
        /// </summary>
        private Dictionary<string, PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA> _airlineDatabase = new Dictionary<string, PELRENIX.Simulator.Objects.Airline.CONFIGURATION_DATA>();
        private Dictionary<string, string> _callSignOverridesDatabase = new Dictionary<string, string>();

        private int _aiObsAirportIndex;
        private int _aiObsRunwayIndex;
        private int _aiObsParkingIndex;
        private int _aiObsFlybyIndex;

        /// <summary>
        /// Guard flag for suppressing a user airport change while the selection is being changed
        /// from code.
        /// </summary>
        private bool _ignoreUserAirportChange = false;
        /// <summary>
        /// Untyped ArrayList; LoadExcludedAirports runs in the constructor after
        /// ClearSelectedAirport and before any connection is made.
        /// </summary>
        private ArrayList _excludedAirports = new ArrayList();
        /// <summary>
        /// Three-dimensional translation table, passed to LoadStateTranslations twice, once for
        /// arrivals and once for departures.
        /// </summary>
        private string[,,] _stateTranslations;
        private string _lastHeaderMsg = null;
        private DataSet _aiDataSet = new DataSet();                 // N.B. a DataSet is a collection of tables - in this case just the AI one

        /// <summary>
        /// Both views are created in the constructor right after InitializeComponent, each tied to
        /// its own DataGridView and starting with no column chosen (NO_VALUE).
        /// </summary>
        private FlightView _upperView = null;       // displayed in the upper grid
        private FlightView _lowerView = null;       // displayed in the lower grid

        /// <summary>
        /// The arrivals sort key is scheduled arrival time; departures and the all-flights list
        /// both sort by scheduled departure time.
        /// </summary>
        private SORT _arrivalsSort = null;
        private SORT _departuresSort = null;
        private SORT _allSort = null;
        private bool _ignoreHiddenSort = false;

        private Statistics _statistics = new Statistics();

        /// <summary>
        /// Counter for AI event registrations, starting at zero.
        /// </summary>
        private int _aiEventRegistrationCounter = 0;
  
        private short _stbWarpAircraft = 0;
        private short _stbNowAircraft = 0;
        /// <summary>
        /// Ids of flights operated by this client, held in a list so the same id can appear more
        /// than once.
        /// </summary>
        private List<uint> _stbOperatedFlightIDs = new List<uint>();
        private uint _viewObjectID = 0;
        private uint _trackedObjectID = 0;                  // FS AI camera is tracking  this
        private uint _listenObjectID = 0;
        private uint _deletedObjectID = 0;
        private bool _STBServerDeleteAIAvailable = false;
        /// <summary>
        /// Maps a uint id to the StbOperatedFlight it belongs to, at most one entry per id.
        /// </summary>
        private Dictionary<uint, StbOperatedFlight> _stbAiBroker = new Dictionary<uint, StbOperatedFlight>();
        /// <summary>
        /// One factory per form instance, so request ids come from this object alone.
        /// </summary>
        private  PELRENIX.STB.Utilities.FlightIdRange.StbAiRequestIdFactory _stbAiRequestIdFactory = new PELRENIX.STB.Utilities.FlightIdRange.StbAiRequestIdFactory();

        private Dictionary<uint, uint> _scheduleAssociations = new Dictionary<uint, uint>();    // [aircraft][airport/parking]
        private Dictionary<uint, uint> _arrivalsParking = new Dictionary<uint, uint>();         // [aircraft][airport/parking]
        private Dictionary<uint, uint> _terminatedArrivals = new Dictionary<uint, uint>();      // [aircraft][time: records when the aircraft was deleted]

        /// <summary>
        /// Starts null; assigned only when a View AI camera is deployed.
        /// </summary>
        private IStbCameraDeployer _viewAiCameraDeployer = null;
        private PELRENIX.FSRadio.BasicRadio _aiCom1 = null;

        public int _notInService = 0;
        /// <summary>
        /// Starts at 4,000,000,000, which is above the 2,999,999,999 upper bound in _aiFlightQuery,
        /// so an id taken from this counter lies outside the range that query matches.
        /// </summary>
        private uint _deadAiCounter = 0xEE6B2800;           // 4,000,000,000

        /// <summary>
        /// Offsets of one period back, none and one period forward: -604,800, 0 and 604,800 seconds
        /// for a week, and -86,400, 0 and 86,400 seconds for a day; adding each to a time tests the
        /// same schedule slot in the previous, current and next period.
        /// </summary>
        private int[] _weeklyPeriodOffset = new int[] { -(24 * 7 * 3600), 0, 24 * 7 * 3600 };
        private int[] _dailyPeriodOffset = new int[] { -(24 * 3600), 0, 24 * 3600 };

        /// <summary>
        /// Singleton configuration; the constructor reads overrideCurrentDirectory from it before
        /// any data file is loaded.
        /// </summary>
        private ClientConfigFile _config = ClientConfigFile.Instance;
        private bool _autoReconnect = false;
        /// <summary>
        /// Null until LoadSettings runs; the constructor reads languageCode, unSavedValues and
        /// autoConnect from it only after that call.
        /// </summary>
        protected StbSettings _liveSettings = null;

        /// <summary>
        /// Return-to-base starts inactive; _rtbCoordinates and _rtbVector hold the target data
        /// while it is active.
        /// </summary>
        private RETURN_TO_BASE _rtbMode = RETURN_TO_BASE.NOT_ACTIVE;
        private bool _isEverythingListed = false;

        /// <summary>
        /// Column heading texts, filled by LoadColumnHeadings for the configured language code.
        /// </summary>
        private Hashtable _columnHeadingText = new Hashtable();

        /// <summary>
        /// Pending work items, in list order.
        /// </summary>
        private List<WorkItem> _workQueue = new List<WorkItem>();

        private CustomFilterProperties _customFilterProperties = new CustomFilterProperties();
        protected int _currentTimeZoneMinutes = 0;

        private bool _followActive = false;
        private bool _restartStb = false;

        /// <summary>
        /// Builds a DataTable filter from the enum member names, for example "FS_OBJECT_ID &gt;= 1
        /// AND FS_OBJECT_ID &lt;= 2999999999", which keeps only rows whose object id falls in that
        /// range.
        /// </summary>
        private string _aiFlightQuery = string.Format("{0} >= {1} AND {2} <= {3}", AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, 1u, AI_DATA_TABLE_COLUMNS.FS_OBJECT_ID, 2999999999u);
       
        private bool _useStbDataServer = false;
        private bool _fsIsRemote = false;
        private List<uint> _incompleteAI = new List<uint>();

        /// <summary>
        /// Obsolete with error set to true, so any code that references this member or the other
        /// UT2 members marked the same way fails to compile.
        /// </summary>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private const uint UT2_DEPARTURE_AIRPORT = 0;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private const uint UT2_ARRIVAL_AIRPORT = 1;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private const uint UT2_FLIGHT_NUMBER = 1;

        /// <summary>
        /// Both prefixes end in a space, so text added after them reads for example "Arr. "
        /// followed by the value.
        /// </summary>
        private const string ARRIVALS_PREFIX = "Arr. ";
        private const string DEPARTURES_PREFIX = "Dep. ";
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private const uint UT2_EARLY_DEP_PERIOD = 600;

        [Obsolete("Support for UT2 is no longer provided.", true)]
        private Thread _ut2ServerThread = null;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private Ut2ServiceManager _ut2ServiceManager = null;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private Ut2StbBroker _broker = Ut2StbBroker.Instance;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private Dictionary<uint, Ut2Ai.FlightGroup> _ut2Cache = new Dictionary<uint, Ut2Ai.FlightGroup>();
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private BackgroundWorker _ut2CacheAgent = new BackgroundWorker();
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private BackgroundWorker _watchDog = new BackgroundWorker();
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private CommunicationState _ut2ComState = CommunicationState.Closing;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private string _ut2LastCallBackTime = null;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private uint _ut2Callbacks = 0;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private uint _ut2DroppedCallbacks = 0;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private bool _ut2LastPacketDropped = false;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private bool _ut2StbConnected = false;
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private Dictionary<uint, ExternalSharing.PlaneInfo> _ut2TurnArounds = new Dictionary<uint, ExternalSharing.PlaneInfo>();

        /// <summary>
        /// Created in the constructor after the culture-independent setup and before airline data
        /// is loaded.
        /// </summary>
        private PELRENIX.Simulator.Objects.Aircraft.ConfigurationDatabase _aircraftDB = null;
        /// <summary>
        /// Vended by RegistryFactory in the constructor; its ConfigWizardHasRun flag decides
        /// whether the configuration wizard runs before settings load.
        /// </summary>
        protected PELRENIX.STB.Utilities.StbFamilyRegistry _reg = null;
        private RegistryKey _regkeyScreenSaver;
        /// <summary>
        /// Typed as object because registry reads through RegistryKey return object.
        /// </summary>
        private object _origScreenSaveSetting;

        private Ut2Database _ut2Database = null;
        /// <summary>
        /// Cache of flight-plan source paths.
        /// </summary>
        private FlightPlanSourcePathCache _fpSourceCache;

        //---------------------------------------------------------------------
        // Event Handling
        //---------------------------------------------------------------------

        private const string AIRLINE_IMAGE_TAG = "airlineLogo";
        /// <summary>
        /// Tag strings that tell airline logo images apart from airport logo images.
        /// </summary>
        private const string AIRPORT_IMAGE_TAG = "airportLogo";


        // required for menus
        private ContextMenu _flightContextMenu;
        /// <summary>
        /// Separate header menus for the arrivals, departures and all-flights views.
        /// </summary>
        private ContextMenu _arrHeaderMenu;
        private ContextMenu _depHeaderMenu;
        private ContextMenu _allHeaderMenu;
        /// <summary>
        /// Tooltips set up by CreateToolTips to explain the symbols used in flight data.
        /// </summary>
        private ToolTip _tbTips;

        /// <summary>
        /// One handler field for each extended AI camera view; keeping the delegate instance makes
        /// it possible to detach exactly the handler that was attached.
        /// </summary>
        private EventHandler _aiViewExForwardEvent;
        private EventHandler _aiViewExRearEvent;
        private EventHandler _aiViewExTopDownEvent;
        private EventHandler _aiViewExNoseEvent;
        private EventHandler _aiViewExTailEvent;
        private EventHandler _aiViewExLeftWindowEvent;
        private EventHandler _aiViewExRightWindowEvent;
        private EventHandler _aiViewExLeftBodyEvent;
        private EventHandler _aiViewExRightBodyEvent;
        
        /// <summary>
        /// One handler field for each observer mode: airport, runway, parking and flyby.
        /// </summary>
        private EventHandler _aiObserverEventAirport;
        private EventHandler _aiObserverEventRunway;
        private EventHandler _aiObserverEventParking;
        private EventHandler _aiObserverEventFlyby;

        //---------------------------------------------------------------------
        // Controls
        //---------------------------------------------------------------------

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The constructor touches these controls only after calling InitializeComponent; before
        /// that they hold their default null.
        /// </summary>
        private System.Windows.Forms.Button PreviousButton;
        private System.Windows.Forms.RadioButton DeparturesControl;
        private System.Windows.Forms.RadioButton ArrivalsControl;
        private System.Windows.Forms.Button ConnectButton;
        private System.Windows.Forms.Label BoardHeaderText;
        private System.Windows.Forms.Label BoardTimeNow;
        private System.Windows.Forms.DataGridView upperGrid;
        private System.Windows.Forms.ProgressBar BoardLoadBar;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label BoardDateNow;
        private System.Windows.Forms.PictureBox BoardAirportLogo;
        private System.Windows.Forms.ComboBox AirportSelectionControl;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.TextBox MessageControl;
        private System.Windows.Forms.Label Com1InUseLabel;
        private System.Windows.Forms.Label UserAircraftInUseLabel;
        private System.Windows.Forms.Label AutoAirportSelectLabel;
        private System.Windows.Forms.Label UserFlightController;
        private System.Windows.Forms.Label PageCounter;
        private System.Windows.Forms.DataGridView lowerGrid;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem userFlightToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configureToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem DescribeUserStateMI;
        private System.Windows.Forms.ToolStripMenuItem RecalculateUserStateMI;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem RecalculateUiScheduleMI;
        private System.Windows.Forms.ToolStripMenuItem RecalculateUserRunwayMI;
        private System.Windows.Forms.ToolStripMenuItem automaticToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem userSpecifiedToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem RecalculateUserParkingMI;
        private System.Windows.Forms.ToolStripMenuItem automaticToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem userSpecifiedToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aIFlightsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem optimiseTrafficVolumesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byLocationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byScheduleToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem byVolumeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ActivateCustomFilterControl;
        private System.Windows.Forms.ToolStripMenuItem makeRunwaysToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem compileAirportsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem rearmFToolStripMenuItem;
        private System.Windows.Forms.RadioButton SplitAD;
        private System.Windows.Forms.RadioButton SplitDA;
        private System.Windows.Forms.ToolStripMenuItem configureFilterToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem unitTestsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem runUnitTestsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripMenuItem showStatisticsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem crashTestToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toggleActionBarToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem userGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem forumToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripMenuItem UpdaterMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem traceSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dumpDatabaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;

        #endregion

        #region Simulator Interface

        /// <summary>
        /// Every simulator operation the form needs is declared abstract, so STBClient cannot be
        /// instantiated and a concrete subclass must supply each one; the AI viewer receives
        /// several of them as delegates.
        /// </summary>
        protected abstract void RequestObserverPositionSwitch();
        protected abstract void RequestObserverZoomOut();
        protected abstract void RequestObserverZoomIn();
        protected abstract void KillAI(uint fsobjectid);
        protected abstract void RequestSimState();
        protected abstract void ConfigureSimConnect(string aiCameraCommand);
        protected abstract void ClearFsKeyMappings(StbSettings liveSettings);
        protected abstract void RequestFsAiChaseVector(uint fsObjectId);
        protected abstract void RequestFollowAiVector(uint fsObjectId, uint repeatPeriod);
        protected abstract void RequestFsUserVectorForChaseAi();
        protected abstract void RequestFsUserCom1DataForListenAi();
        protected abstract void RequestFsUserPositionForFollowAi();
        /// <summary>
        /// Returns a connect result instead of throwing, so the caller can branch on how the
        /// connection attempt ended.
        /// </summary>
        protected abstract StbSimConnect.SIMCONNECT_CONNECT_RESULT MakeFsConnection();
        protected abstract void CloseSimConnect(bool dispose);
        protected abstract void CancelFsFollowAiUpdates(uint fsObjectId);
        protected abstract void CancelFsAiStateUpdates(uint fsObjectId);
        protected abstract void CancelFsAiCom1Updates(uint fsObjectId);
        protected abstract void RequestFsAiNextSchedule(uint fsObjectId);
        protected abstract void RequestFsAiStateDataForExternal(uint fsObjectId);
        protected abstract void RequestFsCrashDetectionState();
        protected abstract void RequestFsUserSlewStateForChaseAi();
        protected abstract void FsActivateUserSubscriptions();
        protected abstract void RequestDataForNewAircraft(uint fsObjectId);
        protected abstract void RequestFsAiDepartureGate(uint fsObjectId);
        protected abstract void RequestFsAiArrivalGate(uint fsObjectId, bool isFinal);
        protected abstract void RequestFsAiArrivalRunway(uint fsObjectId);
        protected abstract void RequestFsAiDepartureRunway(uint fsObjectId);
        protected abstract void RequestFsStbFlightArrivalGate(uint fsObjectId);
        protected abstract void RequestFsAiData(uint fsObjectId);
        protected abstract void RequestFsAiUpdates(uint fsObjectId);
        protected abstract void RequestFsAiCom1Updates(uint fsObjectId);
        protected abstract void RequestFsCoordinatesForAiDeletion(uint fsObjectId);
        protected abstract void RequestFsAiFlightNumber(uint fsObjectId);
        protected abstract void TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS systemEvent, uint value);
        /// <summary>
        /// Overload of the method above that also sends the event to a named group.
        /// </summary>
        protected abstract void TransmitClientEvent(StbSimConnect.SYSTEM_EVENTS systemEvent, GROUP group, uint value);
        protected abstract void SendFsPause();
        protected abstract void SendFsResume();
        protected abstract void ActivateLegacyAiCamera();
        protected abstract void CycleViewForward();
        protected abstract void CycleViewBackwards();
        protected abstract void RequestViewAiList();
        protected abstract void TransmitClientAIEvent(StbSimConnect.SYSTEM_EVENTS systemEvent, uint fsObjectId, uint value);
        protected abstract void SetFsAiFlightNumber(uint fsObjectId, string flightNumber);
        protected abstract void SetFsAiRegistration(uint fsObjectId, string registration);
        protected abstract void SetFsAiAtcData(uint fsObjectId, string flightNumber, string callsign);
        protected abstract void MapFsKeysToTB();
        protected abstract void RequestFsAiList(StbSimConnect.DATA_REQUESTS dataRequest);
        protected abstract void LoadFsAiFlightPlan(uint fsObjectId, string flightPlanFile);
        protected abstract void SetFsAiFlaps(uint fsObjectId, uint flapsPosition);
        protected abstract void SetFsAiDeleteCoordinates(uint fsObjectId, double latitude, double longitude);
        protected abstract void SetFsUserSimpleVector(SIMPLE_VECTOR vector);
        protected abstract void SetFsUserComplexVector(COMPLEX_VECTOR vector);
        protected abstract void SetFsUserCoordinates(WORLD_COORDINATES coordinates);
        protected abstract void SetFsUserCoordsAltSpeed(WORLD_COORDINATES_ALTITUDE_SPEED data);
        /// <summary>
        /// Parked AI is created at an airport code, while airborne AI below is created from a
        /// flight plan path and a position along that plan.
        /// </summary>
        protected abstract void CreateFsParkedAi(STB_CREATED_AI requestId, string title, string registration, string airportCode);
        protected abstract void CreateAirbourneAI(STB_CREATED_AI requestId, string title, string registration, int flightNumber, string flightPlanPath, double flightPlanPosition);
        protected abstract void ReleaseFsAiControl(uint fsObjectId);
        protected abstract void DeleteFsStbManagedAi(uint fsObjectId);
        protected abstract void RequestFsTimeForUserSchedule();
        protected abstract void RequestFsFirstUserState();
        protected abstract void RequestFsFirstUserVector();
        protected abstract void RequestFsUserVector(bool withUpdates);
        protected abstract void RequestFsUserDescription();
        protected abstract void RequestFsUserRadio();
        protected abstract void RequestFsUserVectorSimStart();
        protected abstract void RequestFsTimeSimStart();
        protected abstract void RequestPeriodicSignal();
        protected abstract void RequestAiVectorsForFlyby(uint aiId, StbSimConnect.DATA_REQUESTS requestType);
        protected abstract void RequestSimTrafficSettings();
        protected abstract void CreateAiCameraInstance(StbSimConnect.DATA_REQUESTS cameraId, uint fsObjectId);
        protected abstract void ConfigureObserverTracking(StbSimConnect.DATA_REQUESTS cameraId, uint fsObjectId, double latitude, double longitude, double altitude, bool activate);
        protected abstract string GetExtendedAiViewUiText(StbSimConnect.DATA_REQUESTS cameraId);
        protected abstract StbSimConnect.DATA_REQUESTS GetExtendedAiViewId(string name);
        protected abstract void DeleteActiveViewAiEx(bool isApiClosing);
        protected abstract void DefineExtendedAiViews();
        protected abstract void GetViewAiExCameraNames(List<string> cameraNames);
        /// <summary>
        /// Called first in the base constructor; a virtual call from a base constructor reaches the
        /// subclass override before the subclass constructor body has run, so that override may see
        /// only field initialisers.
        /// </summary>
        protected abstract void TestSubClass();

        #endregion

        #region Initialisation

        /// <summary>
        /// The order of steps matters: controls exist only after InitializeComponent, settings
        /// exist only after LoadSettings, and the language-dependent loads and ApplyCulture need
        /// _liveSettings.languageCode.
        /// </summary>
        public STBClient()
        {
            TestSubClass();

            // Must run before any control field is used; upperGrid, lowerGrid and menuStrip1 are
            // all touched below.
            InitializeComponent();

            // Lets the form see keystrokes before the focused control does.
            KeyPreview = true;

            ShowLoadingMessage();
            // The title combines the product name with the simulator title, and
            // SetStbRestartRequired may later append a suffix to it.
            Text = string.Format("{0} for {1}", Application.ProductName, PELRENIX.STB.Simulator.Names.FlightSimulator.GetStbTitle());

            menuStrip1.ForeColor = Color.White;

            FileHelper fileHelper = FileHelper.Instance;
            // Records last-run data through the FileHelper singleton before any settings are
            // loaded.
            fileHelper.SetLastRunData();

            // Vital information is written only when the trace switch allows Info level or above.
            if (TraceLogEx.traceSwitch.TraceInfo)
                reportVitals();

            // setup content error logging
            //
            string contentErrorFile = PELRENIX.STB.Utilities.FileHelper.GetMyDocumentsStbPath("STBClient.ContentErrors.txt", true);
            // Content errors go to a fixed file name under the user's My Documents STB path.
            ContentErrorManager.InitialiseRecording(contentErrorFile);

            // the camera events need to be registered before connecting and sending the AI command (prior setting settings from the dialog box also invoke Configure SimConnect)
            DefineExtendedAiViews();
            CreateAiCameraEventHandlers();

            // Padding(left, top, right, bottom) gives 2 pixels of left indent inside each cell of
            // both grids.
            Padding padding = new Padding(2, 0, 0, 0);
            upperGrid.RowTemplate.DefaultCellStyle.Padding = padding;
            lowerGrid.RowTemplate.DefaultCellStyle.Padding = padding;

            // The views are created only after the row templates are set, so both grids share the
            // same padding.
            _upperView = new FlightView("Upper", upperGrid, AI_DATA_TABLE_COLUMNS.NO_VALUE);
            _lowerView = new FlightView("Lower", lowerGrid, AI_DATA_TABLE_COLUMNS.NO_VALUE);

            _arrivalsSort = new SORT(AI_DATA_TABLE_COLUMNS.SCHEDULED_ARRIVAL_ABSOLUTE_TIME);
            _departuresSort = new SORT(AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME);
            // The all-flights view sorts by scheduled departure time, the same key as departures.
            _allSort = new SORT(AI_DATA_TABLE_COLUMNS.SCHEDULED_DEPARTURE_ABSOLUTE_TIME);

            // Method groups are passed as delegates bound to this instance, so the viewer calls
            // the subclass overrides for pause, resume, list request and camera cycling.
            _aiViewer = new AiViewer(_simState, SendFsPause, SendFsResume, RequestViewAiList, ActivateLegacyAiCamera, CycleViewBackwards, CycleViewForward);

            // The statistics window opens at start-up only when it reports that it should, owned
            // by this form.
            if (_statistics.ShowAtStartUp())
                _statistics.Show(this);

            // States are set up before the working directory changes and before the data tables
            // are built.
            InitialiseStates();

            // apply any configured override of the current directory
            //
            if (_config.overrideCurrentDirectory != null)
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("Overriding current directory to new value {0}", _config.overrideCurrentDirectory);

                // Changes the working directory for the whole process, so every later relative
                // path, including the logo and data directories, resolves against the new value.
                Directory.SetCurrentDirectory(_config.overrideCurrentDirectory);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.Write("Now running with current directory {0}", Directory.GetCurrentDirectory());
            }

            // Data tables, tooltips and grid columns are built after the directory override and
            // before the grid column settings below.
            CreateDataTables();
            // configure tool tips to explain flight data symbology
            CreateToolTips();
            // create the heading so that the airline logos can be added
            ConfigureDataGrids();
         
            // un-install add-on xml metering fragment
            CommonSimContentDeployer deployer = new CommonSimContentDeployer(ApplicationType.TrafficBoard);
            // Returns true only when it removed something, and only then is the user told about
            // the change.
            bool result = deployer.RemoveStbTag();
            if (result)
                MessageBox.Show(this, "STB Client fixed a minor problem in the STB Common Components add-on.xml (providing the Skyhaven Invisible Aircraft and the STB Simulator Plugin).", "STB Client", MessageBoxButtons.OK, MessageBoxIcon.Information);
            
            // Vended through a factory; the verbose trace records which registry type was
            // returned.
            _reg = RegistryFactory.Vend();
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("Registry Factory vended type:" + _reg.ToString());

            // If the wizard has not run, it runs now, ahead of LoadSettings and ApplyGUISettings.
            bool isFamilyToggle = _reg.IsSet(StbFamilyRegistry.SubKeyItemType.ConfigWizardHasRun);
            if (!isFamilyToggle)
                RunConfigWizard();

            // Fills _liveSettings, which later steps read for the language code, unsaved values
            // and auto-connect.
            LoadSettings();
            ApplyGUISettings();
            
            ClearSelectedAirport();
            LoadExcludedAirports();
            ClientConfigFile clientConfig = ClientConfigFile.Instance;

            // Items in the airport box are shown by their airportDescription member.
            AirportSelectionControl.DisplayMember = "airportDescription";

            // The form starts disconnected with default indicators, whatever the previous session
            // left.
            SetConnectionState(StbSimConnect.FS_CONNECTION_STATE.DISCONNECTED);
            SetDefaultIndicatorState();

            // The welcome line plus four blank lines gives five messages, half of the 10-message
            // history.
            DisplayBoxMessage("Welcome to Super Traffic Board.");
            for(int count = 0; count < 4; count++)
            {
                DisplayBoxMessage(" ");
            }

            // Database dump and unit-test menu items are shown only when verbose tracing is on.
            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                dumpDatabaseToolStripMenuItem.Visible = true;
                unitTestsToolStripMenuItem.Visible = true;
            }

            ConfigureCompileMenu(true);

            _aircraftDB = new ConfigurationDatabase();
            StbFileHelper.LoadAirlineData(_airlineDatabase);
            StbFileHelper.LoadCallsignOverridesData(_callSignOverridesDatabase);

            // Headings and state translations are loaded by language code, so _liveSettings must
            // already be set here.
            StbFileHelper.LoadColumnHeadings(_columnHeadingText, _liveSettings.languageCode);

            // Translations are loaded twice into the same table, once for the arrivals context and
            // once for the departures context.
            StbFileHelper.LoadStateTranslations(_stateTranslations, _liveSettings.languageCode, FLIGHT_CONTEXT.ARRIVALS);
            StbFileHelper.LoadStateTranslations(_stateTranslations, _liveSettings.languageCode, FLIGHT_CONTEXT.DEPARTURES);

            ApplyCulture();

            // Index 4 is the fifth column, so ConfigureDataGrids must have created at least five
            // columns in each grid or this throws.
            upperGrid.Columns[4].SortMode = DataGridViewColumnSortMode.Automatic;
            lowerGrid.Columns[4].SortMode = DataGridViewColumnSortMode.Automatic;

            // Writes settings back to the text file only when loading left values that were not
            // yet saved.
            if(_liveSettings.unSavedValues)
                _liveSettings.WriteToTextFile();

            // The loading popup closes only after all loading is done, before any auto-connect.
            _ds.Close();

            if(_liveSettings.autoConnect)
            {
                // Auto-connect is skipped while a compilation is in progress; the connect handler
                // is called directly with null sender and arguments.
                if (_compilationManager == null || !_compilationManager.IsCompiling())
                    ConnectButton_Click(null, null);
            }
        }

        #endregion

        /// <summary>
        /// Appends the restart notice to the form title at most once; the Contains check stops
        /// repeated calls from adding the suffix again.
        /// </summary>
        private void SetStbRestartRequired()
        {
            string STB_RESTART_REQUIRED = " - Restart Required to complete configuration.";
            if (!this.Text.Contains(STB_RESTART_REQUIRED))
                this.Text = this.Text + STB_RESTART_REQUIRED;
        }
    }
}
