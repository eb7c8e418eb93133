namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Length of the schedule week.
    /// </summary>
    public class WeekTimes
    {
        public const int WeekMinutes = FsTime.MINUTES_PER_WEEK;
    }
}
