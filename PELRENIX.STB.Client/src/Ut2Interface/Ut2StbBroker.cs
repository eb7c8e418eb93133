/*
 * Process-wide singleton that passes UT2 snapshots from the service to the traffic board. It holds
 * at most one pending UT2ExternalData. Set fills the slot only when it is empty, and Clear empties
 * it, so the consumer must read ut2RuntimeData and then call Clear before the next snapshot is
 * accepted. SignalTB and ReportMessage raise the broker's events, and both need an STBClient
 * registered first or they throw ArgumentException.
 */
using System;

using ExternalSharing;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Client;

namespace Ut2Interface
{
    [Obsolete("Support for UT2 is no longer provided.", true)]
    public sealed class Ut2StbBroker
    {
        /// <summary>
        /// The single snapshot slot. Null means that it is empty and the next Set will succeed.
        /// </summary>
        private UT2ExternalData _ut2RuntimeData;
        STBClient _trafficBoard = null;
        /// <summary>
        /// Set and Clear both lock on this object. The ut2RuntimeData getter reads without locking.
        /// </summary>
        object _theGate = new object();

        /// <summary>
        /// Write-only property. In this class the value serves only as the registration check in
        /// SignalTB and ReportMessage.
        /// </summary>
        public STBClient STBClient
        {
            set { _trafficBoard = value; }
        }

        public UT2ExternalData ut2RuntimeData
        {
            get { return _ut2RuntimeData; }
        }

        public delegate void Ut2AiEventHandler();
        public event Ut2AiEventHandler AiDataAvailableEvent;
        public event Ut2AiEventHandler AiDataDroppedEvent;

        public delegate void Ut2MessageHandler(string text);
        public event Ut2MessageHandler ReportMessageEvent;

        /// <summary>
        /// An explicit static constructor makes C# initialize the static instance field when the
        /// type is first used, and not at an earlier time the runtime may choose.
        /// </summary>
        static Ut2StbBroker()
        {
        }

        private Ut2StbBroker()
        {
        }

        //Singleton
        public static Ut2StbBroker Instance
        {
            get { return instance; }
        }

        public bool Set(UT2ExternalData ut2RuntimeData)
        {
            lock (_theGate)
            {
                // The test and the store happen under the same lock, so only one of two concurrent
                // callers can fill an empty slot.
                if (_ut2RuntimeData == null)
                {
                    _ut2RuntimeData = ut2RuntimeData;
                    return true;
                }
            }

            return false;
        }

        public void Clear()
        {
            lock (_theGate)
            {
                _ut2RuntimeData = null;
            }
        }

        public void SignalTB(bool dropped)
        {
            if (_trafficBoard == null)
            {
                string msg = "Ut2StbBroker.SignalTB: Cannot signal as the traffic board instance is not registered.";

                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("UT2StbBroker.SignalTB: Throwing exception {0}", msg);

                throw new ArgumentException(msg);
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
                TraceLogEx.Write("Ut2StbBroker.SignalTB: Sending Event, dropped:{0}.", dropped);

            // When dropped is true, AiDataDroppedEvent is raised. Otherwise AiDataAvailableEvent
            // is raised. Both are raised directly on the calling thread.
            if (dropped)
                AiDataDroppedEvent();
            else
                AiDataAvailableEvent();
        }

        public void ReportMessage(string text)
        {
            if (_trafficBoard == null)
            {
                string msg = "Ut2StbBroker.ReportMsg: Cannot signal as the traffic board instance is not registered.";

                if (TraceLogEx.traceSwitch.TraceError)
                    TraceLogEx.Write("UT2StbBroker.ReportMessage: Throwing exception {0}", msg);

                throw new ArgumentException(msg);
            }

            ReportMessageEvent(text);
        }

        /// <summary>
        /// Created once, the first time the type is used.
        /// </summary>
        private static readonly Ut2StbBroker instance = new Ut2StbBroker();
    }
}
