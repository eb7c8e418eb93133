namespace PELRENIX.STB.Client
{
    /// <summary>
    /// AI states as the simulator reports them (AI TRAFFIC STATE), plus the board's own "slew"
    /// state for an aircraft it has put into slew.
    /// </summary>
    public static class FsState
    {
        public const string SLEEP = "sleep";
        public const string LANDING = "landing";
        public const string SLEW = "slew";
    }
}
