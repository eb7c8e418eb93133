/*
 * Converts minute counts to display text. AddWeekMinutes adds two week-minute values and wraps at
 * 10080, the number of minutes in a week. ConvertDailyToString formats minutes since midnight as
 * zero-padded hh:mm. ConvertWeeklyToString splits a week-minute value into a day index and day
 * minutes, where index 0 is Monday.
 */
using System;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Utilities
{
	/// <summary>
	/// Used to for adding week minutes, part of UT2 conversion to display (may need to be removed in the future)
	/// 
	/// @class Ut2Time
	/// </summary>
	public class Ut2Time
	{
		/// <summary>
		/// The localized names are fetched once, when the class is first used.
		/// </summary>
		static string[] daysOfTheWeek = new string[] {
															 Language.GetNLSText(Language.STRING_KEYS.MONDAY),
															 Language.GetNLSText(Language.STRING_KEYS.TUESDAY),
															 Language.GetNLSText(Language.STRING_KEYS.WEDNESDAY),
															 Language.GetNLSText(Language.STRING_KEYS.THURSDAY),
															 Language.GetNLSText(Language.STRING_KEYS.FRIDAY),
															 Language.GetNLSText(Language.STRING_KEYS.SATURDAY),
															 Language.GetNLSText(Language.STRING_KEYS.SUNDAY)
														 };

		public static uint AddWeekMinutes(uint time1, uint time2)
		{				
			uint minutes = time1 + time2;
			// For example, 10000 + 200 = 10200 wraps to 120.
			if (minutes >= 10080)
				minutes %= 10080;

			return minutes;
		}

		public static string ConvertDailyToString(int time)
		{
			int hours = time / 60;
			int mins  = time % 60;
			
			String leadingHourSpace = null;
			if (hours < 10)
				leadingHourSpace = "0";
			String leadingMinuteSpace = null;
			if (mins < 10)
				leadingMinuteSpace = "0";

			string timeConvserted = string.Format("{0}{1}:{2}{3}", leadingHourSpace, hours, leadingMinuteSpace, mins); 
			
			return timeConvserted;
		}

		public static string ConvertWeeklyToString(int time)
		{
			// For example, 1500 gives day 1, the Tuesday string, and 60 minutes, so the result is
			// that string followed by "01:00".
			int day = time / 1440;
			int dayMin = time % 1440;

			string timeStr = ConvertDailyToString(dayMin);
			string dayTime = string.Format("{0} {1}", daysOfTheWeek[day], timeStr);
			
			return dayTime;
		}
	}
}
