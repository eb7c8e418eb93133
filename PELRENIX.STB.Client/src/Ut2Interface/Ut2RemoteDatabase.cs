/*
 * Forwards STB client requests to the STB-DS service through a WCF client proxy held in _client,
 * and turns communication failures into StbDisconnectException. Each operation has a public entry
 * point that calls a private twin with retry set to true. On a CommunicationException the twin
 * closes and reopens the proxy and calls itself once with retry false, so a request is sent at
 * most twice. EndpointNotFoundException, TimeoutException and other System.ServiceModel failures
 * end the connection without a retry. The overrides marked obsolete as errors keep the same retry
 * shape, but their try blocks are empty and they return null.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

using Ut2Interface;

using ExternalSharing;

using PELRENIX.STB.Utilities;
using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;
using PELRENIX.Simulator.Objects;

using Ut2SqliteInterface;

namespace Ut2Interface {
    public class Ut2RemoteDatabase : Ut2Database {
        /// <summary>
        /// Compared with the start of an exception's full type name, so any exception class in the
        /// System.ServiceModel namespace matches, whatever its exact type.
        /// </summary>
        private const string SERVICE_MODEL_SIGNATURE = @"System.ServiceModel";

        /// <summary>
        /// The proxy to STB-DS; OpenAgent replaces it and CloseAgent sets it to null, so any call
        /// made between a CloseAgent and the next OpenAgent has no client to use.
        /// </summary>
        StbUt2DataClient _client;

        /// <summary>
        /// Opens the connection at once, so creating an instance throws StbDisconnectException when
        /// STB-DS cannot be reached.
        /// </summary>
        public Ut2RemoteDatabase()
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose )
                TraceLogEx.Write( "Remote UT2 Database support is active" );

            // Create STB-DS subclass for remote STB-Server use
            OpenAgent();
        }

        /// <summary>
        /// Gets the STB-DS build stamp
        /// </summary>
        /// <returns>The build stamp of the STB-DS software.</returns>
        public string GetStbDsVersion() {
            string result = null;

            // Unlike the other operations this one has no CommunicationException branch, so such
            // an exception falls into the general catch below and disconnects without any retry.
            try {
                result = _client.GetStbDsVersion();
            } catch ( EndpointNotFoundException enfe ) {
                // EndpointNotFoundException derives from CommunicationException, which is why it
                // has to be caught before any broader handler.
                throw new StbDisconnectException( "Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe );
            } catch( Exception e ) {
                // TimeoutException is not in System.ServiceModel, so it needs its own test to be
                // treated as a lost connection.
                if ( e is TimeoutException || e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                // Exceptions from other namespaces keep their original type and stack trace.
                throw;
            }

            return result;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public override void GetFlight(int flightId, PlaneInfo ut2FlightData)
        {
            // Fetches the flight by the database path held on the plane info, then merges it into
            // that same object.
            Ut2SqliteInterface.Ut2DbFlightData flight = GetFlight(ut2FlightData.DBPath, flightId);
            Merge(ut2FlightData, flight);
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        public override Ut2SqliteInterface.Ut2DbFlightData GetFlight(string database, int flightId)
        {
            return GetFlight(database, flightId, true);
        }
        
        #region GetFlight with Retry Support

        /// <summary>
        /// retry is true on the first attempt and false on the single repeat, which keeps the
        /// recursion to one level.
        /// </summary>
        [Obsolete("Support for UT2 is no longer provided.", true)]
        private Ut2SqliteInterface.Ut2DbFlightData GetFlight(string database, int flightId, bool retry) {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.GetFlight Retry " + retry.ToString() );

            Ut2SqliteInterface.Ut2DbFlightData result;

            try {
                // Nothing inside this try block can throw, so none of the catch blocks below is
                // reached and the method returns null.
                result = null;
            } catch (EndpointNotFoundException enfe) {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch (CommunicationException ce) {
                // Writes both the exception and its inner exception, since the inner one often
                // carries the underlying transport cause.
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.GetFlight Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                if (retry)
                {
                    // The proxy is rebuilt before the repeat; OpenAgent throws
                    // StbDisconnectException straight out if the reconnect itself fails.
                    CloseAgent();
                    OpenAgent();
                    // An exception thrown inside a catch block is not caught by the sibling catch
                    // clauses, so a failure in this repeat leaves the method with the repeat's own
                    // StbDisconnectException.
                    result = GetFlight(database, flightId, false);
                }
                else throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
            } catch( Exception e ) {
                if ( e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.GetFlight" );

            return result;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected override Ut2SqliteInterface.Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId)
        {
            // Starts the retry chain with retry true, so one reconnect-and-repeat is allowed.
            return GetAirbourneGroup(database, flightId, true);
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        private Ut2SqliteInterface.Ut2DbFlightGroup GetAirbourneGroup(string database, int flightId, bool retry)
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.GetAirbourneGroup Retry " + retry.ToString() );

            Ut2SqliteInterface.Ut2DbFlightGroup result = null;

            // The try block is empty, so result stays null and is returned after the exit trace.
            try {
            } catch ( EndpointNotFoundException enfe ) {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch ( CommunicationException ce ) {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.GetAirbourneGroup Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    result = GetAirbourneGroup(database, flightId, false);
                }
                else throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
            } catch( Exception e ) {
                if ( e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.GetAirbourneGroup" );

            return result;
        }
        
        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected override Ut2SqliteInterface.Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId)
        {
            // Passes linkedFlightId through unchanged into the retry chain alongside flightId.
            return GetGroundGroup(database, flightId, linkedFlightId, true);
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        private Ut2SqliteInterface.Ut2DbFlightGroup GetGroundGroup(string database, int flightId, int linkedFlightId, bool retry)
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.GetGroundGroup Retry " + retry.ToString() );

            Ut2SqliteInterface.Ut2DbFlightGroup result = null;

            try {
            } catch ( EndpointNotFoundException enfe ) {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch ( CommunicationException ce ) {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.GetGroundGroup Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                if ( retry ) {
                    CloseAgent();
                    OpenAgent();
                    // The repeat passes the same flight ids with retry false; a second
                    // CommunicationException becomes a disconnect.
                    result = GetGroundGroup( database, flightId, linkedFlightId, false );
                } else throw new StbDisconnectException( "Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce );
            } catch( Exception e ) {
                if ( e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.GetPlannedFlights" );

            return result;
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected override List<Ut2SqliteInterface.Ut2DbPredictionData> GetPlannedFlights(string airportICAO, ref PELRENIX.Simulator.Objects.Flights.PREDICTED_FLIGHT_TIMERS timers, ref PELRENIX.Simulator.Objects.TrafficSettings predictedTrafficSettings)
        {
            // timers is passed by ref through both levels, so changes made during a repeat call
            // reach the original caller; the settings lose their ref on the way to the private
            // overload.
            return GetPlannedFlights(airportICAO, ref timers, predictedTrafficSettings, true);
        }

        [Obsolete("Support for UT2 is no longer provided.", true)]
        private List<Ut2SqliteInterface.Ut2DbPredictionData> GetPlannedFlights(string airportICAO, ref PELRENIX.Simulator.Objects.Flights.PREDICTED_FLIGHT_TIMERS timers, PELRENIX.Simulator.Objects.TrafficSettings predictedTrafficSettings, bool retry)
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.GetPlannedFlights: Retry " + retry.ToString());

            List<Ut2SqliteInterface.Ut2DbPredictionData> result = null;

            try {
            } catch ( EndpointNotFoundException enfe ) {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch ( CommunicationException ce ) {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.GetPlannedFlights: Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // Passes timers on with ref, so a value assigned during the repeat call still
                    // reaches the caller.
                    result = GetPlannedFlights(airportICAO, ref timers, predictedTrafficSettings, false);
                }
                else throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
            } catch( Exception e ) {
                if ( e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.GetPlannedFlights" );

            return result;
        }

        #endregion

        #region ViewAI

        /// <summary>
        /// Public entry point that allows one reconnect-and-repeat before giving up.
        /// </summary>
        public bool ViewAI(uint fsObjectId)
        {
            return ViewAI(fsObjectId, true);
        }
        
        /// <summary>
        /// Instructs STB-DS to change the viewpoint offset within the simulator to see the specified object
        /// </summary>
        /// <param name="fsObjectId">Object ID</param>
        /// <returns><c>true</c> if command was successful</returns>
        private bool ViewAI(uint fsObjectId, bool retry)
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.ViewAI: Retry " + retry.ToString() );

            bool result;

            try {
                // The proxy's bool is returned unchanged; a false answer from STB-DS is not
                // treated as an error here.
                result = _client.ViewAI(fsObjectId);
            } catch ( EndpointNotFoundException enfe ) {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch ( CommunicationException ce ) {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.ViewAI: Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                // Example: the first call with retry true gets a CommunicationException, so it
                // logs, reconnects and calls ViewAI(id, false); if that throws
                // CommunicationException too, the else branch throws the "after retry" disconnect.
                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    result = ViewAI(fsObjectId, false);
                }
                else throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
            } catch( Exception e ) {
                // Reached by non-communication exceptions; a timeout or any other
                // System.ServiceModel exception becomes a disconnect, and everything else is
                // rethrown unchanged below.
                if ( e is TimeoutException || e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            // Reached only after a successful call, either the first one or the repeat.
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.ViewAI" );

            return result;
        }
        
        #endregion
        
        #region CreateAndLoadAiFlightPlan

        /// <summary>
        /// Public entry point; the ICAO codes and cruise altitude go to STB-DS as given, with no
        /// checks made here.
        /// </summary>
        public bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt)
        {
            return CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt, true);
        }

        private bool CreateAndLoadAiFlightPlan(uint simObjectId, string departureIcao, string arrivalIcao, ushort cruiseAlt, bool retry)
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.CreateAndLoadAiFlightPlan(): Retry " + retry.ToString() );

            bool result;

            try {
                // Asks STB-DS to build a flight plan between the two airports at the given cruise
                // altitude and load it for the simulator object; the bool reply is passed back
                // unchanged.
                result = _client.CreateAndLoadAiFlightPlan( simObjectId, departureIcao, arrivalIcao, cruiseAlt );
            } catch ( EndpointNotFoundException enfe ) {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch ( CommunicationException ce ) {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.CreateAndLoadAiFlightPlan: Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // The repeat sends the same plan request again, so a first attempt that
                    // reached STB-DS before the failure may be applied twice.
                    result = CreateAndLoadAiFlightPlan(simObjectId, departureIcao, arrivalIcao, cruiseAlt, false);
                }
                else throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
            } catch( Exception e ) {
                if ( e is TimeoutException || e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.CreateAndLoadAiFlightPlan()");

            return result;
        }
        
        #endregion

        #region CreateAirbourneAi

        /// <summary>
        /// The public name is spelled CreateAirboureAi while the private worker is
        /// CreateAirbourneAi; callers must use the public spelling.
        /// </summary>
        public bool CreateAirboureAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan)
        {
            return CreateAirbourneAi(requestId, title, registration, flightNumber, plan, true);
        }

        private bool CreateAirbourneAi(uint requestId, string title, string registration, int flightNumber, FlightPlannerBase plan, bool retry)
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.CreateAirboureAi(): Retry " + retry.ToString() );

            bool result;

            try {
                // Sends the request id together with the plan; the id of the created object is
                // read later through GetStbDsCreatedAiId using the same request id.
                result = _client.CreateAirbourneAi( requestId, title, registration, flightNumber, plan );
            } catch ( EndpointNotFoundException enfe ) {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch ( CommunicationException ce ) {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.CreateAirboureAi: Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // The same requestId is reused on the repeat, so both attempts refer to one
                    // creation request.
                    result = CreateAirbourneAi(requestId, title, registration, flightNumber, plan, false);
                }
                else throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
            } catch( Exception e ) {
                if ( e is TimeoutException || e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.CreateAirboureAi()");

            return result;
        }

        #endregion

        #region GetStbDsCreatedAiId

        /// <summary>
        /// Looks up the simulator object id that STB-DS assigned for a creation request made
        /// through CreateAirboureAi.
        /// </summary>
        public uint GetStbDsCreatedAiId(uint requestId)
        {
            return GetStbDsCreatedAiId(requestId, true);
        }

        /// <summary>
        /// This overload is public, so a caller can pass retry false and skip the reconnect,
        /// turning the first CommunicationException straight into a disconnect.
        /// </summary>
        public uint GetStbDsCreatedAiId(uint requestId, bool retry) {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.GetStbDsCreatedAiId(): Retry " + retry.ToString() );

            uint result;

            try {
                // The uint comes back from STB-DS unchanged; no particular value is treated as
                // "not created yet" here.
                result = _client.GetStbDsCreatedAiId( requestId );
            } catch ( EndpointNotFoundException enfe ) {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch ( CommunicationException ce ) {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.GetStbDsCreatedAiId: Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                if ( retry ) {
                    CloseAgent();
                    OpenAgent();
                    result = GetStbDsCreatedAiId( requestId, false );
                } else throw new StbDisconnectException( "Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce );
            } catch( Exception e ) {
                if ( e is TimeoutException || e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.GetStbDsCreatedAiId()");

            return result;
        }

        #endregion

        #region UT2 Specific Code --- Depricated UT2_SUPPORT

        [Obsolete("Support for UT2 is no longer provided.", true)]
        protected override void MakeDatabaseMap()
        {
            // Starts the map build with one retry allowed.
            MakeDatabaseMap(true);
        }

        [Obsolete("UT2 Support is no longer provided", true)]
        private void MakeDatabaseMap(bool retry)
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "> Ut2RemoteDatabase.MakeDatabaseMap: Retry " + retry.ToString() );

            // The try block is empty, so this method only writes its entry and exit traces.
            try {
            } catch (EndpointNotFoundException enfe)
            {
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", enfe);
            } catch (CommunicationException ce)
            {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase.MakeDatabaseMap: Retrying after Communication Exception\n{0}\n{1}", ce, ce.InnerException );

                if (retry)
                {
                    CloseAgent();
                    OpenAgent();
                    // The repeat has no result to assign; it only repeats the work with retry
                    // false.
                    MakeDatabaseMap(false);
                }
                else throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server after retry.  STB will be disconnected.  Additional details below:", ce);
            } catch( Exception e ) {
                if ( e.GetType().ToString().StartsWith( SERVICE_MODEL_SIGNATURE ) ) {
                    throw new StbDisconnectException(@"A communications error with STB-DS occurred.  STB will be disconnected.  Additional details below:", e);
                }

                throw;
            }

            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "< Ut2RemoteDatabase.MakeDatabaseMap" );
        }

        #endregion

        #region Client Server communications

        /// <summary>
        /// Can be called from outside as well as by the retry paths, but OpenAgent is private, so
        /// after an outside call only a new instance reconnects.
        /// </summary>
        public override void CloseAgent()
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase: Closing Agent" );

            try {
                // A close failure is only traced and ignored, so a broken channel never stops the
                // reconnect that follows in the retry paths.
                _client.Close();
            } catch( Exception e ) {
                if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase: Exception during client close: {0}", e );
            }
            // Cleared even if Close threw, so the failed proxy is never reused.
            _client = null;
        }

        /// <summary>
        /// Called by the constructor and by each retry path right after CloseAgent.
        /// </summary>
        private void OpenAgent()
        {
            if ( TraceLogEx.traceSwitch.TraceVerbose ) TraceLogEx.Write( "Ut2RemoteDatabase: Opening Agent" );

            try {
                // A new proxy is always created; a closed or faulted WCF client cannot be opened
                // again.
                _client = new StbUt2DataClient();
                _client.Open();
            } catch (TimeoutException te)
            {
                // A timeout gets a localized message that includes the formatted exception and the
                // simulator name.
                throw new StbDisconnectException(Language.GetNLSText( Language.STRING_KEYS.LOST_STB_DS_CONNECTION_s, ExceptionHandler.FormatException( te ), FlightSimulator.GetSimulatorName() ));
            } catch( Exception e ) {
                // Any other failure uses a fixed English message and keeps the original exception
                // as the inner exception.
                throw new StbDisconnectException("Unable to contact SuperTrafficBoard Data Server.  STB will be disconnected.  Additional details below:", e);
            }
        }

        #endregion
    }
}
