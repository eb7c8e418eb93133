using System;
using System.Globalization;

using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// Texts of times and dates on the board: "hh:mm" for today, "Day hh:mm" for another day.
    /// Day indexes are simulator days (Sunday 0); schedule week minutes start Monday 00:00.
    /// </summary>
    public static class DateTimeFormatters
    {
        /// <summary>
        /// Day names by simulator day, Sunday first, fetched once on first use.
        /// </summary>
        public static readonly string[] DayNames = new string[] {
            Language.GetNLSText(Language.STRING_KEYS.SUNDAY),
            Language.GetNLSText(Language.STRING_KEYS.MONDAY),
            Language.GetNLSText(Language.STRING_KEYS.TUESDAY),
            Language.GetNLSText(Language.STRING_KEYS.WEDNESDAY),
            Language.GetNLSText(Language.STRING_KEYS.THURSDAY),
            Language.GetNLSText(Language.STRING_KEYS.FRIDAY),
            Language.GetNLSText(Language.STRING_KEYS.SATURDAY)
        };

        /// <summary>
        /// Minutes of a day as "hh:mm"; a whole day or more wraps round.
        /// </summary>
        public static string To24HourClockDisplay(int dayMinutes)
        {
            int minutes = ((dayMinutes % FsTime.MINUTES_PER_DAY) + FsTime.MINUTES_PER_DAY) % FsTime.MINUTES_PER_DAY;
            return string.Format("{0:00}:{1:00}", minutes / 60, minutes % 60);
        }

        public static string To24HourClockDisplay(int dayMinutes, int simDay)
        {
            return string.Format("{0} {1}", DayNames[simDay], To24HourClockDisplay(dayMinutes));
        }

        /// <summary>
        /// The day is shown only when it is not today.
        /// </summary>
        public static string To24HourClockDisplay(int dayMinutes, int simDay, int today)
        {
            if (simDay == today)
                return To24HourClockDisplay(dayMinutes);
            return To24HourClockDisplay(dayMinutes, simDay);
        }

        /// <summary>
        /// Minutes of the schedule week (Monday 00:00 is 0) as "Day hh:mm".
        /// </summary>
        public static string ToScheduleWeekDisplay(int weekMinutes)
        {
            int planDay = (weekMinutes / FsTime.MINUTES_PER_DAY) % FsTime.DAYS_PER_WEEK;
            return To24HourClockDisplay(weekMinutes % FsTime.MINUTES_PER_DAY, FsTime.ConvertPlanDayToSimDay(planDay));
        }

        /// <summary>
        /// As To24HourClockDisplay, with "+n" after the day when the time falls n weeks later,
        /// e.g. "Mon+1 10:00".
        /// </summary>
        public static string FormatMultiWeekDateTime(int daySeconds, int simDay, int weeksOffset, int nowSimDay)
        {
            int dayMinutes = daySeconds / FsTime.SECONDS_PER_MINUTE;
            if (weeksOffset > 0)
                return string.Format("{0}+{1} {2}", DayNames[simDay], weeksOffset, To24HourClockDisplay(dayMinutes));
            return To24HourClockDisplay(dayMinutes, simDay, nowSimDay);
        }

        /// <summary>
        /// "hh:mm" when the time is on the same (local) date as now, else "Day hh:mm".
        /// </summary>
        public static string FormatDateTime(DateTime dt, ulong localNowAbsSeconds)
        {
            DateTime now = new DateTime((long)localNowAbsSeconds * TimeSpan.TicksPerSecond);
            if (dt.Date == now.Date)
                return FormatHoursAndMinutes(dt);
            return string.Format("{0} {1}", DayNames[(int)dt.DayOfWeek], FormatHoursAndMinutes(dt));
        }

        /// <summary>
        /// For example "5 June 2024", with the month name of the UI language.
        /// </summary>
        public static string FormatDate(DateTime dt)
        {
            if (FsTime.monthNames[dt.Month] == null)
                FsTime.LoadDateStrings();
            return string.Format("{0} {1} {2}", dt.Day, FsTime.monthNames[dt.Month], dt.Year);
        }

        public static string FormatHoursAndMinutes(DateTime dt)
        {
            return dt.ToString("HH:mm", CultureInfo.InvariantCulture);
        }
    }
}
