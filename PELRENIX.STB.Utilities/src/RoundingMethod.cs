namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// How StbDateTimeAdapter rounds a time before showing it: None shows it as it is,
    /// NearestMinute rounds 30 seconds and more up to the next minute.
    /// </summary>
    public enum RoundingMethod { None, NearestMinute };
}
