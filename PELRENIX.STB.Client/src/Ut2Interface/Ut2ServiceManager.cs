/*
 * Controls the lifetime of a WCF ServiceHost for the Ut2Server service type. Start opens the host,
 * Stop closes it, and ReportState returns its CommunicationState. Each of them reports failures
 * through the broker, traces them and rethrows them. The host is created once per manager, so a
 * stopped manager cannot be started again.
 */
using System;
using System.ServiceModel;

using PELRENIX.STB.Messages;

namespace Ut2Interface
{
    [Obsolete("Support for UT2 is no longer provided.", true)]
    public class Ut2ServiceManager
    {
        /// <summary>
        /// Built from the service type alone, so the host creates its own Ut2Server instances and
        /// its endpoints come from the application configuration.
        /// </summary>
        ServiceHost _ut2Host = new ServiceHost(typeof(Ut2Server));
        Ut2StbBroker _broker = Ut2StbBroker.Instance;
        /// <summary>
        /// This instance is not given to the host. It is only exposed through the ut2Server
        /// property.
        /// </summary>
        Ut2Server _server = new Ut2Server();

        public Ut2Server ut2Server
        {
            get { return _server; }
        }

        public Ut2ServiceManager()
        {
        }

        public void Start()
        {
            try
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithThreadIdIndent("> UT2ServerManager.Start: Starting server manager.");

                // A WCF communication object can be opened only from the Created state, so a
                // second Start, or a Start after Stop, throws.
                _ut2Host.Open();

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithUnindent("< UT2ServerManager.Start: Started Server.");
            }
            catch (Exception ex)
            {
                _broker.ReportMessage(ex.ToString());

                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("UT2ServerManager.Start: Exception {0}", ex);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithUnindent("< UT2ServerManager.Start: Rethrowing Exception");

                throw;
            }
        }

        public void Stop()
        {
            try
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithThreadIdIndent("> UT2ServerManager.Stop: Stopping.");

                _ut2Host.Close();

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithUnindent("< UT2ServerManager.Stop: Stopped Server.");
            }
            catch (Exception ex)
            {
                _broker.ReportMessage(ex.ToString());

                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("UT2ServerManager.Stop: Exception {0}", ex);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithUnindent("< UT2ServerManager.Stop: Rethrowing Exception");

                throw;
            }
        }

        public CommunicationState ReportState()
        {
            try
            {
                // Reading State does not change the host.
                return _ut2Host.State;
            }
            catch (Exception ex)
            {
                _broker.ReportMessage(ex.ToString());

                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("UT2ServerManager.ReportState: Exception {0}", ex);

                throw;
            }
        }
    }
}
