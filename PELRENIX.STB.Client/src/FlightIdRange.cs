namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// The id ranges the board gives to what it lists and asks the simulator for. Simulator
    /// object ids run from 1 to 2999999999 and double as per-aircraft request ids, predicted
    /// flights use 3000000000 to 3999999999, and AI created by STB gets a request id from
    /// 4000000000 to 4000999999.
    /// </summary>
    public static class FlightIdRange
    {
        /// <summary>
        /// Request id of a per-aircraft state request: the simulator object id itself.
        /// </summary>
        public enum AI_AIRCRAFT_STATE_UPDATE : uint
        {
        }

        /// <summary>
        /// Request id of an AI aircraft STB asks the simulator to create; the value is the id the
        /// factory vended, so the reply can be matched to the waiting flight.
        /// </summary>
        public enum STB_CREATED_AI : uint
        {
        }

        /// <summary>
        /// Hands out the request ids for AI created by STB, 4000000000 to 4000999999, starting
        /// again at the bottom after the last one.
        /// </summary>
        public class StbAiRequestIdFactory
        {
            public const uint FIRST_ID = 4000000000;
            public const uint LAST_ID = 4000999999;

            private uint _nextId = FIRST_ID;

            public uint Vend()
            {
                uint id = _nextId;
                _nextId = (id == LAST_ID) ? FIRST_ID : id + 1;
                return id;
            }
        }
    }
}
