/*
 * Receives UT2 traffic snapshots through the IUT2Data service contract and hands them to the
 * Ut2StbBroker singleton. The broker holds one snapshot at a time. A new one is accepted only when
 * the slot is empty, and the traffic board is then signalled that data is available. Otherwise it
 * is signalled that this snapshot was dropped. Any exception is reported through the broker,
 * traced, and rethrown to the service caller.
 */
using System;
using System.Linq;
using ExternalSharing;

using PELRENIX.STB.Messages;

namespace Ut2Interface
{
    [Obsolete("Support for UT2 is no longer provided.", true)]
    public class Ut2Server : IUT2Data
    {
        Ut2StbBroker _broker = Ut2StbBroker.Instance;

        public Ut2Server()
        {
        }

        public void TransferData(UT2ExternalData data)
        {
            try
            {
                if (TraceLogEx.traceSwitch.TraceVerbose)
                {
                    TraceLogEx.WriteWithThreadIdIndent("> Ut2Server.TransferData: Received Data from UT2");
                    // Reads the list counts inside the try block, so a failure here is reported
                    // and rethrown like any other.
                    TraceLogEx.Write("Ut2Server.TransferData: Daily Traffic Density:{0}, Weekly Traffic Density {1}, Airbourne AI:{2}, Ground AI:{3}",
                        data.DailyTrafficDensity, data.WeeklyTrafficDensity, data.OnGround.Count, data.InAir.Count);
                }

                // Set succeeds only if the earlier snapshot was cleared. On failure the new data
                // is discarded and the older snapshot stays in place.
                if (_broker.Set(data))
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("Ut2Server.TransferData: Traffic Board Singleton Updated with UT2 data.");

                    _broker.SignalTB(false);
                }
                else
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose)
                        TraceLogEx.Write("Ut2Server.TransferData: SPOT Unable to update Traffic Board Singleton with UT2 data as previous data was not consumed.");

                    _broker.SignalTB(true);
                }
            }
            catch (Exception ex)
            {
                // If no STBClient is registered, ReportMessage itself throws ArgumentException,
                // and that exception leaves this handler instead of the original one.
                _broker.ReportMessage(ex.ToString());

                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("UT2Server.TransferData: Exception {0}", ex);

                if (TraceLogEx.traceSwitch.TraceVerbose)
                    TraceLogEx.WriteWithUnindent("< UT2Server.TransferData: Rethrowing Exception");

                throw;
            }

            // The exit trace is written only on the success path. The catch block writes its own.
            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.WriteWithUnindent("< Ut2Server.TransferData: Received Data from UT2");
        }
    }
}
