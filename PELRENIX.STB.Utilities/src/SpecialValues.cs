namespace PELRENIX.STB.Utilities
{
	/// <summary>
	/// Class holding values for testing for special cases
	/// Use this in place of testing for a specific value
	/// </summary>
	public class SpecialValues
	{
		/// <summary>
		/// Each sentinel is the maximum value of its type, so it cannot collide with ordinary small
		/// values.
		/// </summary>
		public const long InvalidLong = 9223372036854775807;
		public const int InvalidInt = 2147483647;
		public const uint InvalidUInt = 4294967295;
		public const byte InvalidByte = 255;
		public const double InvalidDouble = 1.7976931348623157E+308;
		public const ushort InvalidUShort = 65535;
		/// <summary>
		/// Unlike the other sentinels, an unset absolute time is zero, not the type's maximum.
		/// </summary>
		public const ulong NullAbsTimeUlong = 0;

		public const string InvalidTimeHHMM = "??:??";
	}
}
