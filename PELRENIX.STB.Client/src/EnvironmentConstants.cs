namespace PELRENIX.STB.Client
{
    /// <summary>
    /// Object id ranges of the flights on the board: aircraft that exist in the simulator and
    /// flights STB predicts from the schedules.
    /// </summary>
    public static class EnvironmentConstants
    {
        public const uint MATERIALISED_AI_FROM = 1;
        public const uint MATERIALISED_AI_TO = 2999999999;
        public const uint SCHEDULED_AI_FROM = 3000000000;
        public const uint SCHEDULED_AI_TO = 3999999999;
    }
}
