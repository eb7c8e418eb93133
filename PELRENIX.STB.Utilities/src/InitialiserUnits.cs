namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// The unit of the time given to StbDateTimeAdapter.
    /// </summary>
    public enum InitialiserUnits { Seconds, Ticks };
}
