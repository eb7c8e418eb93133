namespace PELRENIX.Simulator.Objects
{
    /// <summary>
    /// Hands out blocks of flight-plan identifiers starting above 3000000000, a range kept apart
    /// from other identifiers.
    /// </summary>
    public static class FlightPlanCounter
    {
        public static uint value { get { return _value; } }
        
        public const int MAX_LEG_COUNT = 24;
        private static uint _value;

        /// <summary>
        /// Resets the Flight Plan Counter to 3000000000.
        /// </summary>
        public static void Reset()
        {
            // Starts the count at 3000000000.
            FlightPlanCounter._value=3000000000;
        }

        /// <summary>
        /// Increments the Flight Plan Counter by MAX_LEG_COUNT to return the index of the first to be created free item.
        /// </summary>
        public static uint GetIncrement()
        {            
            // Each call reserves room for MAX_LEG_COUNT legs, so after Reset the first call
            // returns 3000000024. There is no overflow check, and uint arithmetic wraps silently.
            FlightPlanCounter._value += MAX_LEG_COUNT;
            return FlightPlanCounter._value;
        }
    }
}
