/*
 * Runs a Windows Forms application that hosts a WCF data service and passes service requests to
 * the user interface. Main shows the StbDataServer form only when no other process of the same
 * name is running. ServiceManager owns the ServiceHost for StbDataService, opening and closing it
 * and turning failures into dialogues through the UiBroker singleton. StbDataService answers cache
 * requests from the CacheManager singleton with byte arrays holding a serialised object or a
 * one-byte status code. It hands AI requests to UiBroker, which raises events only while a
 * StbDataServer is attached. Created AI ids come back through UiBroker's locked dictionary, keyed
 * by request id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.ServiceModel;
using System.Windows.Forms;

namespace StbDataTransport
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            // Check that the application is not already running.
            String processName = Process.GetCurrentProcess().ProcessName;
            // GetProcessesByName includes the current process, so a count of one means no other
            // copy is running. When one or more others exist, Main returns without showing any
            // window. The match is on process name only, so any process sharing the executable
            // name also blocks start-up.
            Process[] priorInstance = Process.GetProcessesByName(processName);
            if (priorInstance.Length < 2)
            {
                // Arguments are handled before any UI exists, and the same array is also handed to
                // the StbDataServer form below.
                PELRENIX.STB.Utilities.CommandLine.HandleArguments(args);
                Application.EnableVisualStyles();
                // Both settings must be applied before the first window is created, because
                // SetCompatibleTextRenderingDefault throws once a window exists; these calls have
                // to stay ahead of constructing the form.
                Application.SetCompatibleTextRenderingDefault(false);
                // Application.Run blocks on the message loop until the form closes, so Main, and
                // with it the process, ends when the form does.
                Application.Run(new StbDataServer(args));
            }
        }
    }

    /// <summary>
    /// Wraps the service host for StbDataService so a caller can open it with Start, close it with
    /// Stop and poll it with GetState. Each failure is shown as a dialogue through UiBroker and,
    /// except access denial in Start, rethrown.
    /// </summary>
    public class ServiceManager
    {
        /// <summary>
        /// The host is given the service type rather than an instance, so WCF creates the
        /// StbDataService objects itself; state they share lives in the UiBroker and CacheManager
        /// singletons. Endpoints are read from configuration when the host is constructed, and the
        /// constructor below relies on that.
        /// </summary>
        ServiceHost _stbDsHost = new ServiceHost(typeof(StbDataService));
        private UiBroker _broker = UiBroker.Instance;


        public ServiceManager()
        {
            // Both endpoints share one port. Mono's net.tcp transport opens one listener per
            // binding instance, so endpoints on the first one's port are given its binding (the
            // config names one binding configuration for both).
            System.ServiceModel.Description.ServiceEndpointCollection endpoints = _stbDsHost.Description.Endpoints;
            // This must run before Open, since changes to the description take no effect once the
            // host is open. Example with endpoints on ports 8000, 8000 and 8001: the first two end
            // up with the first endpoint's binding, while the third keeps its own. The first
            // endpoint is compared with itself and gets its own binding back, which changes
            // nothing.
            foreach (System.ServiceModel.Description.ServiceEndpoint endpoint in endpoints)
                if (endpoint.Address.Uri.Port == endpoints[0].Address.Uri.Port)
                    endpoint.Binding = endpoints[0].Binding;
        }

        /// <summary>
        /// When the account may not register the address, the user is told and Start returns
        /// normally without rethrowing. The host is then not listening, and GetState is the way to
        /// find that out. Any other failure is traced, shown, followed by Close and rethrown.
        /// </summary>
        public void Start()
        {
            // Every trace line in this document sits behind a check of the verbose switch, so
            // message formatting is done only when verbose output is on.
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDs.ServiceManager.Start: Starting STB data service.");

            try
            {
                _stbDsHost.Open();
            }
            catch (AddressAccessDeniedException ex)
            {
                // Placeholder {0} takes the formatted exception and {1} the simulator name, so the
                // arguments are listed in a different order from where they appear in the text.
                String errorMsg = String.Format(
                    "You do not have permissions to start a service.  " +
                    "You may either reduce the level of User Access Control on your computer or run this program (and {1}) as administrator." +
                    "\n\n{0}",
                    PELRENIX.STB.Utilities.ExceptionHandler.FormatException(ex), PELRENIX.STB.Simulator.Names.FlightSimulator.GetSimulatorName());
                // The dialogue reaches the user only when a StbDataServer is attached to the
                // broker; otherwise the message is dropped.
                _broker.ShowDialogue(errorMsg);          
            }
            catch (Exception ex)
            {
                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDs.ServiceManager.Start Exception: {0}", ex.ToString());

                _broker.ShowDialogue(PELRENIX.STB.Utilities.ExceptionHandler.FormatException(ex));

                if (_stbDsHost != null)
                    _stbDsHost.Close();
                // A bare throw keeps the original stack trace for the caller.
                throw;
            }

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDs.ServiceManager.Start");
        }

        public void Stop()
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDs.ServiceManager.Stop: Stopping.");

            // Close is skipped for a Faulted host because WCF's Close throws on a faulted
            // communication object; such a host is left as it is.
            try
            {
                // Close Data Service
                if (_stbDsHost.State != CommunicationState.Faulted)
                    _stbDsHost.Close();
            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(PELRENIX.STB.Utilities.ExceptionHandler.FormatException(ex));

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDs.ServiceManager.Stop Exception: {0}", ex.ToString());
                // The failure is rethrown after the dialogue and trace, so the caller still sees
                // it.
                throw;
            }

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDs.ServiceManager.Stop");
        }

        /// <summary>
        /// Returns the host's current communication state, for example Opened after a successful
        /// Start. A failure while reading it is shown and rethrown.
        /// </summary>
        public CommunicationState GetState()
        {
            try
            {
                return _stbDsHost.State;
            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(PELRENIX.STB.Utilities.ExceptionHandler.FormatException(ex));
                throw;
            }
        }
    }

    /// <summary>
    /// Implements both service contracts. Each call traces an indented entry and an unindented exit
    /// when verbose, and reports problems to the user through UiBroker. The host creates new
    /// objects of this class itself, so anything that must outlive one object is reached through
    /// singletons.
    /// </summary>
    public class StbDataService : IStbUt2Data, IStbAirportData
    {
        private UiBroker _broker;
        /// <summary>
        /// Each service object has its own camera deployer, which IsViewAiCameraDeployed and
        /// DeployViewAiCamera both act through.
        /// </summary>
        private PELRENIX.STB.Deployer.FsCameraDeployer _cameraDeployer = new PELRENIX.STB.Deployer.FsCameraDeployer();

        /// <summary>
        /// The initialiser runs for every new service object, so database availability is checked
        /// again each time one is created. Because the field is marked Obsolete as an error, only
        /// members that are themselves marked Obsolete can read it without a compile error.
        /// </summary>
        [Obsolete("Support for UT2 is no longer provided.",true)]
        private Boolean _ut2DatabasesAvailable = Ut2SqliteInterface.Ut2SqliteAgent.AreDatabasesAvailable();

        public StbDataService()
        {
            // Takes the broker singleton, the same object ServiceManager uses.
            _broker = UiBroker.Instance;

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadId("StbDataService.ctor: Client connected to service.");
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public Ut2SqliteInterface.Ut2DbFlightData GetFlight(String dbName, int dbId)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.GetFlight: db:{0}, id:{1}", dbName, dbId);

            try
            {
                // The counter is raised before the lookup, so failed requests are counted too.
                _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.UT2_FLIGHT_DATA);

                Ut2SqliteInterface.Ut2DbFlightData flight = Ut2SqliteInterface.Ut2SqliteAgent.GetFlight(dbName, dbId);

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetFlight");

                return flight;
            }
            catch (Exception ex)
            {
                // Unlike most handlers here, this one shows the raw exception text rather than the
                // formatted form.
                _broker.ShowDialogue(ex.ToString());

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetFlight Exception {0}", ex);
                // The exception is rethrown so WCF turns it into a fault for the client after the
                // user has been told.
                throw;
            }
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public Ut2SqliteInterface.Ut2DbFlightGroup GetAirbourneGroup(String database, int flightId)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.GetAirbourneGroup: db:{0}, id:{1}", database, flightId);

            try
            {
                _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.UT2_AIRBOURNE_GROUP);

                // Airborne groups are looked up by flight id only, while GetGroundGroup below also
                // passes the linked flight id.
                Ut2SqliteInterface.Ut2DbFlightGroup group = Ut2SqliteInterface.Ut2SqliteAgent.GetAirbourneGroup(database, flightId);

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetAirbourneGroup");

                return group;
            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(PELRENIX.STB.Utilities.ExceptionHandler.FormatException(ex));

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetAirbourneGroup Exception {0}", ex);
                throw;
            }
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public Ut2SqliteInterface.Ut2DbFlightGroup GetGroundGroup(String database, int flightId, int linkedFlightId)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("StbDataService.GetGroundGroup: db:{0}, id:{1}", database, flightId);

            try
            {
                _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.UT2_GROUND_GROUP);

                Ut2SqliteInterface.Ut2DbFlightGroup group = Ut2SqliteInterface.Ut2SqliteAgent.GetGroundGroup(database, flightId, linkedFlightId);

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetGroundGroup");

                return group;
            }
            catch (Exception ex)
            {
                // Like GetFlight, this handler shows the raw exception text.
                _broker.ShowDialogue(ex.ToString());
                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetGroundGroup Exception.");
                throw;
            }
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public List<Ut2SqliteInterface.Ut2DbPredictionData> GetPredictions(String airportICAO, uint startTime, uint endTime, byte dailySlider, byte weeklySlider)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.GetPredictions: airport {0}, start:{1}, end:{2}, daily:{3}, weekly:{4}",
                    airportICAO, startTime, endTime, dailySlider, weeklySlider);

            // With no databases the method returns null at once, before the counter is raised, so
            // such requests are not counted.
            if (!_ut2DatabasesAvailable)
            {
                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataServer.GetPredictions: No UT2 Databases available.");
                return null;
            }
            
            try
            {
                _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.UT2_PREDICTIONS);

                PELRENIX.Simulator.Objects.CacheManager cache = PELRENIX.Simulator.Objects.CacheManager.Instance;

                Ut2SqliteInterface.Ut2SqlitePredictAgent agent = new Ut2SqliteInterface.Ut2SqlitePredictAgent(airportICAO, startTime, endTime, dailySlider, weeklySlider);
                // The agent is built from the airport code, the time window and the two slider
                // values; the list Get returns may be null.
                List<Ut2SqliteInterface.Ut2DbPredictionData> predictions = agent.Get();

                // A null list skips the enrichment, but the airport cache is still cleared below.
                if (predictions != null)
                {
                    foreach (var prediction in predictions)
                    {
                        // Each prediction is completed in place. aircraftType is found by the
                        // aircraft title, and remoteAirportName is copied from the description of
                        // the airport looked up by its code.
                        prediction.aircraftType = cache.ut2Aircraft.Get(prediction.aircraftTitle);
                        PELRENIX.Simulator.Objects.Airport remoteAirport = cache.airports.Get(prediction.remoteAirport, true);
                        prediction.remoteAirportName = remoteAirport.description;
                    }
                }

                // Clears the airport cache after the lookups; this runs whether or not any
                // predictions were returned.
                cache.airports.ClearCache();

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataServer.GetPredictions");

                return predictions;
            }
            catch (Exception ex)
            {
                _broker.ShowDialogue(PELRENIX.STB.Utilities.ExceptionHandler.FormatException(ex));

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataServer.GetPredictions Exception {0}", ex);
                throw;
            }
        }

        [Obsolete("Not required.  Latest testing shows excellent response time on many individual transactions even when the Simulator is running.  Batching of requests is no longer required.")]
        public Ut2SqliteInterface.Ut2SqliteData.RESPONSE[] getFlights(Ut2SqliteInterface.Ut2SqliteData.REQUEST[] requests)
        {
            Stopwatch sw = null;
            // Answers a batch of flight requests in one call. It builds one response per request
            // and copies each request's id into it, so the client can match replies to requests.
            Ut2SqliteInterface.Ut2SqliteData.RESPONSE[] responses = new Ut2SqliteInterface.Ut2SqliteData.RESPONSE[requests.Length];

            try
            {
                // The stopwatch is created only when verbose tracing is on, and it times the whole
                // batch, not each request.
                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                {
                    sw = new Stopwatch();
                    sw.Start();
                }

                // Responses are filled by index, so responses[i] answers requests[i].
                for (int requestIndex = 0; requestIndex < requests.Length; requestIndex++)
                {
                    Ut2SqliteInterface.Ut2SqliteData.REQUEST request = requests[requestIndex];
                    Ut2SqliteInterface.Ut2SqliteData.RESPONSE response = new Ut2SqliteInterface.Ut2SqliteData.RESPONSE();
                    response.requestId = request.requestId;

                    // A negative dbFlightId means no primary flight is wanted, leaving
                    // primaryFlight unset.
                    if (request.dbFlightId > -1)
                        response.primaryFlight = Ut2SqliteInterface.Ut2SqliteAgent.GetFlight(request.dbName, request.dbFlightId);

                    int linkedFlightId;
                    // With no primary flight the request's own linked id is used. Otherwise the
                    // link comes from the primary record: the next flight for airborne requests,
                    // the previous one for ground requests. Example: dbFlightId 5, airborne, with
                    // record 5 holding nextDBFlightID 9, fetches flight 9 as linkedFlight.
                    // dbFlightId -1 with dbLinkedFlightId 7 fetches only flight 7.
                    if (response.primaryFlight == null)
                        linkedFlightId = request.dbLinkedFlightId;
                    else
                    {
                        if (request.airborne)
                            linkedFlightId = response.primaryFlight.nextDBFlightID;
                        else
                            linkedFlightId = response.primaryFlight.prevDBFlightID;
                    }

                    // As with the primary id, a negative linked id skips the lookup.
                    if (linkedFlightId > -1)
                        response.linkedFlight = Ut2SqliteInterface.Ut2SqliteAgent.GetFlight(request.dbName, linkedFlightId);

                    responses[requestIndex] = response;
                }

                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                {
                    sw.Stop();
                    PELRENIX.STB.Messages.TraceLogEx.Write(String.Format("StbDataService.getFlight: Batch transactions took {0} ms.", sw.ElapsedMilliseconds));
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the whole batch, and no partial responses are returned.
                _broker.ShowDialogue(PELRENIX.STB.Utilities.ExceptionHandler.FormatException(ex));
                throw;
            }
            return responses;
        }

        /// <summary>
        /// Returns one serialised object from the airport, parking or schedule store, located by
        /// the client's offset and length, or a one-byte status code when that store cannot serve
        /// it. Each known type raises its own counter first, so refused requests are counted too.
        /// </summary>
        public byte[] GetCacheObject(byte cacheType, int offset, int length)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.GetCacheObject Type:{0}, Offset:{1}, Length:{2}", cacheType, offset, length);

            // The byte is cast without a range check, so a value outside the enum reaches the
            // default branch.
            PELRENIX.Simulator.Objects.CacheManager.CACHE_TYPE type = (PELRENIX.Simulator.Objects.CacheManager.CACHE_TYPE)cacheType;
            PELRENIX.Simulator.Objects.CacheManager cacheManager = PELRENIX.Simulator.Objects.CacheManager.Instance;

            switch (type)
            {
                case PELRENIX.Simulator.Objects.CacheManager.CACHE_TYPE.FACILITY:
                    _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.AIRPORTS);

                    // A reply of exactly one byte is a status code, not a serialised object. If a
                    // compilation is running, the client gets the COMPILING code so
                    // it can retry later. Otherwise it gets a single default-valued byte meaning
                    // the store is unavailable.
                    if (cacheManager.airports == null || !cacheManager.airports.isOpen())
                    {
                        // The compilation broker is consulted only when the store is closed; a
                        // null compilation manager counts as not compiling.
                        CompilationBroker compilationBroker = CompilationBroker.Instance;
                        if (compilationBroker.compilationManager != null &&
                            compilationBroker.compilationManager.IsCompiling())
                        {
                            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject (AirportCache): Airport database is currently compiling.");
                            return new byte[] { (byte)PELRENIX.Simulator.Objects.CacheManager.LOAD_FAILURES.COMPILING };
                        }

                        if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                            PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject: Airport cache backing store is missing.");
                        return new byte[1];
                    }

                    // The client's offset and length are wrapped in an index and passed by
                    // reference to the store, which returns the object's serialised bytes.
                    PELRENIX.Simulator.Objects.Cache.BACKING_STORE_INDEX airportIndex = new PELRENIX.Simulator.Objects.Cache.BACKING_STORE_INDEX(offset, length);
                    byte[] airportObject = cacheManager.airports.GetSerialisedObject(ref airportIndex);
                    if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                        PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject: Airport Object Size {0}", airportObject.Length);
                    return airportObject;

                // Parking requests follow the same steps as the airport branch, against the
                // parking store.
                case PELRENIX.Simulator.Objects.CacheManager.CACHE_TYPE.PARKING:
                    _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.PARKING);

                    if (cacheManager.parking == null || !cacheManager.parking.isOpen())
                    {
                        CompilationBroker compilationBroker = CompilationBroker.Instance;
                        if (compilationBroker.compilationManager != null &&
                            compilationBroker.compilationManager.IsCompiling())
                        {
                            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject (ParkingCache): Airport database is currently compiling.");
                            return new byte[] { (byte)PELRENIX.Simulator.Objects.CacheManager.LOAD_FAILURES.COMPILING };
                        }

                        if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                            PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject: Parking cache backing store is missing.");
                        return new byte[1];
                    }

                    PELRENIX.Simulator.Objects.Cache.BACKING_STORE_INDEX parkingIndex = new PELRENIX.Simulator.Objects.Cache.BACKING_STORE_INDEX(offset, length);
                    byte[] parkingObject = cacheManager.parking.GetSerialisedObject(ref parkingIndex);
                    if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                        PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject: Parking Object Size {0}", parkingObject.Length);
                    return parkingObject;

                // Schedule requests are served from the flightPlans store, with the same status
                // codes as the other branches.
                case PELRENIX.Simulator.Objects.CacheManager.CACHE_TYPE.SCHEDULE:
                    _broker.IncrementCounter(StbDataServer.COUNTER_TYPES.SCHEDULES);

                    if (cacheManager.flightPlans == null || !cacheManager.flightPlans.isOpen())
                    {
                        CompilationBroker compilationBroker = CompilationBroker.Instance;
                        if (compilationBroker.compilationManager != null &&
                            compilationBroker.compilationManager.IsCompiling())
                        {
                            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject (ScheduleCache): Airport database is currently compiling.");
                            return new byte[] { (byte)PELRENIX.Simulator.Objects.CacheManager.LOAD_FAILURES.COMPILING };
                        }

                        if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                            PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject: Schedule cache backing store is missing.");
                        return new byte[1];
                    }

                    PELRENIX.Simulator.Objects.Cache.BACKING_STORE_INDEX flightPlanIndex = new PELRENIX.Simulator.Objects.Cache.BACKING_STORE_INDEX(offset, length);
                    byte[] flightPlanObject = cacheManager.flightPlans.GetSerialisedObject(ref flightPlanIndex);
                    if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                        PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject: Flight Plan Object Size {0}", flightPlanObject.Length);
                    return flightPlanObject;

                default:
                    // An unknown cache type is shown to the user and traced. The client still
                    // receives a one-byte UNKNOWN_CACHE code instead of a fault.
                    _broker.ShowDialogue(String.Format("GetCacheObjectType: Cache type not recognised {0}.", cacheType));
                    if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                        PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetCacheObject Cache type not recognised {0}", cacheType.ToString());
                    return new byte[] { (byte)PELRENIX.Simulator.Objects.CacheManager.LOAD_FAILURES.UNKNOWN_CACHE };
            }
        }

        public byte[] GetAirportIndex()
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.GetAirportIndex");

            PELRENIX.Simulator.Objects.CacheManager cacheManager = PELRENIX.Simulator.Objects.CacheManager.Instance;
            // Unlike GetCacheObject, a closed airport store here always yields STBDS_IN_USE. There
            // is no check for a running compilation and no counter.
            if (cacheManager.airports == null || !cacheManager.airports.isOpen())
            {
                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetAirportIndex: Airport cache is currently closed, request denied.");
                return new byte[] { (byte)PELRENIX.Simulator.Objects.CacheManager.LOAD_FAILURES.STBDS_IN_USE };
            }

            // The airport store's indices come back as one serialised byte array, and its length
            // is traced.
            byte[] serialisedIndicies = cacheManager.airports.GetSerialisedIndicies();
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetAirportIndex: Object Size {0}", serialisedIndicies.Length);
            return serialisedIndicies;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public Dictionary<String, Ut2SqliteInterface.Ut2SqliteData.ID_MAP> GetIdMap()
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.GetIdMap");

            // The map from Ut2IdMapper.MakeMap is passed on unchanged. A null map goes back to the
            // client as null and is traced as the no-data case.
            Dictionary<String, Ut2SqliteInterface.Ut2SqliteData.ID_MAP> idMap = Ut2SqliteInterface.Ut2IdMapper.MakeMap();

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                if (idMap == null)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetIdMap. No UT2");
                else
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetIdMap records {0}", idMap.Count);

            return idMap;
        }

        public String GetStbDsVersion()
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.GetStbDsVersion ");

            // The version from VRMF.getVersion is returned in the text form produced by
            // System.Version.ToString.
            System.Version version = PELRENIX.STB.Utilities.VRMF.getVersion();

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetStbDsVersion {0}", version.ToString());
                
            return version.ToString();        
        }

        /// <returns>True if deployed</returns>
        public bool IsViewAiCameraDeployed()
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.DeployViewAiCamera");

            // The answer comes straight from this object's camera deployer.
            Boolean ret = _cameraDeployer.IsDeployed();

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.DeployViewAiCamera result: {0}", ret.ToString());

            return ret;
        }

        /// <returns>True if successfully deployed</returns>
        public bool DeployViewAiCamera(ref String errorMsg)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.DeployViewAiCamera");

            // errorMsg is passed by reference, so the deployer can set it, and the caller reads it
            // together with the returned flag.
            bool result = _cameraDeployer.Deploy(ref errorMsg);

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.DeployViewAiCamera result:{0}, error:{1}.", result, errorMsg);

            return result;
        }

        public Boolean ViewAI(UInt32 simObjectId)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.ViewAI: {0}", simObjectId);

            // The id is forwarded to the broker, and true is returned in every case, including
            // when no server is attached and the request goes nowhere.
            _broker.ViewAi(simObjectId);

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataServiceViewAI: {0}", simObjectId);

            return true;
        }

        public Boolean CreateAndLoadAiFlightPlan(UInt32 simObjectId, String departureIcao, String arrivalIcao, UInt16 cruiseAlt)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.CreateAndLoadAiFlightPlan: simObjectId:{0}, dep:{1}, arr:{2}, alt:{3}.",
                    simObjectId.ToString(), departureIcao, arrivalIcao, cruiseAlt.ToString());

            // The broker's own result, false when no server is attached, is not passed on; this
            // method reports true regardless.
            _broker.CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt);

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.CreateAndLoadAiFlightPlan: {0}", simObjectId.ToString());

            return true;
        }

        public Boolean CreateAirbourneAi(UInt32 requestId, String title, String registration, Int32 flightNumber, PELRENIX.Simulator.Objects.FlightPlannerBase plan)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> CreateAirbourneAi() request:{0}, title:{1}, reg:{2}, flightNumber:{3}, plan:{4}",
                    requestId, title, registration, flightNumber, plan);

            // Only raises the creation request through the broker. The created object's id is
            // fetched later by GetStbDsCreatedAiId with the same request id.
            _broker.CreateAirbourneAi(requestId, title, registration, flightNumber, plan);

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.CreateAirbourneAi() {0}", requestId.ToString());


            return true;
        }

        public UInt32 GetStbDsCreatedAiId(UInt32 requestId)
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> GetStbDsCreatedAiId() requestId: {0}", requestId.ToString());

            // Zero means no id has been recorded for this request yet. The entry is removed once
            // it is read, so a second call for the same request also gets zero.
            UInt32 createdId = _broker.GetAndDeleteCreatedAiData(requestId);

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< GetStbDsCreatedAiId() simObjectId: {0}", createdId.ToString());

            return createdId;
        }

        public String[] GetAllFlightPlanSources()
        {
            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithThreadIdIndent("> StbDataService.GetAllFlightPlanSources()");

            PELRENIX.Simulator.Objects.CacheManager cacheManager = PELRENIX.Simulator.Objects.CacheManager.Instance;
            // The source list is served only while the airport store is open, the same gate
            // GetAirportIndex uses.
            if (cacheManager.airports == null || !cacheManager.airports.isOpen())
            {
                if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                    PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetAllFlightPlanSources(): Airport cache is currently closed, request denied.");
                // The status travels as a one-element array holding the name of the STBDS_IN_USE
                // code rather than a path.
                return new String[] { PELRENIX.Simulator.Objects.CacheManager.LOAD_FAILURES.STBDS_IN_USE.ToString() };
            }

            // A new path cache is created and loaded on every call, so each reply reflects the
            // sources as they are at that moment.
            var cache = new PELRENIX.Simulator.Objects.FlightPlanSourcePathCache();
            cache.Load();
            String[] result = cache.GetAllFlightPlanSources();

            if (PELRENIX.STB.Messages.TraceLogEx.traceSwitch.TraceVerbose)
                PELRENIX.STB.Messages.TraceLogEx.WriteWithUnindent("< StbDataService.GetAirportIndex: Object Size {0}", result.Length);
            return result;
        }
    }

    /// <summary>
    /// This class is intended to keep the data service independent of the GUI.
    /// Unlike the StbDataServer, this is always available to the service and
    /// so will typically have stbDs set to null if the GUI is not visible.
    /// </summary>
    public sealed class UiBroker
    {
        /// <summary>
        /// One broker serves the whole process. The static initialiser creates it once, and the
        /// runtime runs that initialiser in a thread-safe way.
        /// </summary>
        static readonly UiBroker instance = new UiBroker();
        /// <summary>
        /// Write-only. Assigning a server turns forwarding on for every method below, and assigning
        /// null turns it off again.
        /// </summary>
        public StbDataServer stbDs { set { _stbDs = value; } }

        /// <summary>
        /// The explicit static constructor keeps the type from being marked beforefieldinit, so
        /// instance is built when the type is first used and not earlier.
        /// </summary>
        static UiBroker()
        {
        }

        UiBroker()
        {
        }

        public static UiBroker Instance
        {
            get
            {
                return instance;
            }
        }

        public delegate void UiDialogueEventHandler(String text);
        public event UiDialogueEventHandler SendDialogueEvent;

        public delegate void UiTraceEventHandler(String text);

        /// <summary>
        /// Subscribers get the counter type passed to IncrementCounter and update the matching
        /// count.
        /// </summary>
        public delegate void UiIncrementEventHandler(StbDataServer.COUNTER_TYPES counterTypes);
        public event UiIncrementEventHandler SendIncrementEvent;

        public delegate void UiAirportEventHandler(String airport);

        public delegate void ViewAiEventHandler(UInt32 simObjectId);
        public event ViewAiEventHandler SendViewAiEvent;

        public delegate void LoadAiFlightPlanEventHandler(UInt32 simObjectId, String departureIcao, String arrivalIcao, UInt16 cruiseAlt);
        public event LoadAiFlightPlanEventHandler SendLoadAiFlightPlanEvent;

        public delegate void CreateAirbourneAiEventHandler(UInt32 requestId, String title, String registration, Int32 flightNumber, PELRENIX.Simulator.Objects.FlightPlannerBase plan);
        public event CreateAirbourneAiEventHandler SendCreateAirbourneAiEvent;

        /// <summary>
        /// Null until a server is attached through stbDs; each forwarding method tests it first.
        /// </summary>
        private StbDataServer _stbDs = null;

        /// <param name="text"></param>
        public void ShowDialogue(String text)
        {
            // With no server attached the message is dropped silently, so service calls keep
            // working without a UI.
            if (_stbDs == null)
                return;

            SendDialogueEvent(text);
        }

        /// <param name="counterType"></param>
        public void IncrementCounter(StbDataServer.COUNTER_TYPES counterType)
        {
            // Counter updates follow the same rule and are lost while no server is attached.
            if (_stbDs == null)
                return;

            SendIncrementEvent(counterType);
        }

        public void ViewAi(UInt32 simObjectId)
        {
            if (_stbDs == null)
                return;

            SendViewAiEvent(simObjectId);
        }

        /// <summary>
        /// Returns false without raising the event when no server is attached, and true once the
        /// event has been raised.
        /// </summary>
        public Boolean CreateAndLoadAiFlightPlan(UInt32 simObjectId, String departureIcao, String arrivalIcao, UInt16 cruiseAlt)
        {
            if (_stbDs == null)
                return false;

            SendLoadAiFlightPlanEvent(simObjectId, departureIcao, arrivalIcao, cruiseAlt);

            return true;
        }

        /// <summary>
        /// Same rule as CreateAndLoadAiFlightPlan: false when no server is attached, true after the
        /// event is raised.
        /// </summary>
        public Boolean CreateAirbourneAi(UInt32 requestId, String title, String registration, Int32 flightNumber, PELRENIX.Simulator.Objects.FlightPlannerBase plan)
        {
            if (_stbDs == null)
                return false;

            SendCreateAirbourneAiEvent(requestId, title, registration, flightNumber, plan);

            return true;
        }
        /// <summary>
        /// Maps request ids to created sim object ids. Both methods below lock on the dictionary
        /// itself, so adds and reads made from different threads do not interleave.
        /// </summary>
        public Dictionary<UInt32, UInt32> _stbdsCreatedAircraft = new Dictionary<uint, uint>();

        /// <summary>
        /// Duplicate request ids are refused and the first id is kept. Example: AddCreatedAiData(7,
        /// 1001) returns true; a later AddCreatedAiData(7, 1002) returns false, and 7 still maps to
        /// 1001.
        /// </summary>
        public Boolean AddCreatedAiData(UInt32 requestId, UInt32 simObjectId)
        {
            lock(_stbdsCreatedAircraft)
            {
                if (_stbdsCreatedAircraft.ContainsKey(requestId))
                    return false;

                _stbdsCreatedAircraft.Add(requestId, simObjectId);
                return true;
            }
        }

        public UInt32 GetAndDeleteCreatedAiData(UInt32 requestId)
        {
            lock(_stbdsCreatedAircraft)
            {
                UInt32 simObjectId = 0;
                // TryGetValue leaves simObjectId at zero when the id is missing, so zero is the
                // not-found answer. Example: after adding (7, 1001), the first call with 7 returns
                // 1001 and removes the entry, and the next call returns 0.
                if (_stbdsCreatedAircraft.TryGetValue(requestId, out simObjectId))              
                    _stbdsCreatedAircraft.Remove(requestId);

                return simObjectId;
            }
        }
    }
}
