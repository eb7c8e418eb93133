///@file   FsTime.cs
///@brief  Simulator time, i.e. the day of the week and time of day, plus other representations of time.

using System;
using System.Windows.Forms;
using System.Text;
using System.Runtime.InteropServices;

using PELRENIX.STB.Messages;
using PELRENIX.STB.Simulator.Names;

namespace PELRENIX.STB.Utilities	
{
	/// <summary>
	/// This helper class is used to convert week minutes (minutes since the beginning of the week, sunday 0 hundred)
	/// to day of the week and time of day (hh:mm string).
	/// 
	/// @class FsTime
	/// </summary>
	[Serializable()]
    public sealed class FsTime
	{
		/// <summary>
		/// Unit constants for the week clock; a week holds 10080 minutes and 604800 seconds.
		/// </summary>
		public const int SECONDS_PER_MINUTE = 60;
		public const int MINUTES_PER_HOUR   = 60;
		public const int SECONDS_PER_HOUR   = SECONDS_PER_MINUTE * MINUTES_PER_HOUR;
		public const int SECONDS_PER_DAY    = 24 * SECONDS_PER_HOUR;
		public const int SECONDS_PER_WEEK   = 7 * SECONDS_PER_DAY;
		public const int MINUTES_PER_DAY    = 24 * MINUTES_PER_HOUR;
		public const int MINUTES_PER_WEEK   = 7 * MINUTES_PER_DAY;
		public const int DAYS_PER_WEEK      = 7;

		/// <summary>
		/// One tick is 100 nanoseconds, the unit DateTime and TimeSpan count in, so a second holds
		/// ten million of them.
		/// </summary>
		public const long TICKS_PER_SECOND = 10000000;

        /// <summary>
        /// Index 0 is never filled, so monthNames[n] matches month number n from 1 to 12.
        /// </summary>
        public static string[] monthNames = new string[13];

        /// <summary>
        /// Loads strings used for Day/month date formatting.
        /// </summary>
        public static void LoadDateStrings()
        {
            // Must run before monthNames is read; until then every entry is null.
            monthNames[1] = Language.GetNLSText(Language.STRING_KEYS.JANUARY);
            monthNames[2] = Language.GetNLSText(Language.STRING_KEYS.FEBRUARY);
            monthNames[3] = Language.GetNLSText(Language.STRING_KEYS.MARCH);
            monthNames[4] = Language.GetNLSText(Language.STRING_KEYS.APRIL);
            monthNames[5] = Language.GetNLSText(Language.STRING_KEYS.MAY);
            monthNames[6] = Language.GetNLSText(Language.STRING_KEYS.JUNE);
            monthNames[7] = Language.GetNLSText(Language.STRING_KEYS.JULY);
            monthNames[8] = Language.GetNLSText(Language.STRING_KEYS.AUGUST);
            monthNames[9] = Language.GetNLSText(Language.STRING_KEYS.SEPTEMBER);
            monthNames[10] = Language.GetNLSText(Language.STRING_KEYS.OCTOBER);
            monthNames[11] = Language.GetNLSText(Language.STRING_KEYS.NOVEMBER);
            monthNames[12] = Language.GetNLSText(Language.STRING_KEYS.DECEMBER);
        }

        /// <summary>
        /// Struct to hold FS time from shared
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SIM_TIME
        {
            //Time at AC
            public int daySecondsZ;
            /// <summary>
            /// Pack = 1 with sequential layout keeps the fields in declared order with no padding,
            /// so the struct matches the shared data byte for byte. Reordering or retyping a field
            /// shifts every later field.
            /// </summary>
            public long absoluteTime;

            //Time at STB

            public int daySecondsL;
            public int simDayL;
            public int monthDayL;
            public int monthL;
            public int yearL;
            public int simDayZ;
            /// <summary>
            /// Read as minutes by the Zulu/local conversions in this class.
            /// </summary>
            public int timeZoneOffset;

            public override String ToString()
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("ABS:");
                sb.Append(this.absoluteTime);
                sb.Append(", DayZ:");
                sb.Append(this.simDayZ);
                sb.Append(", SecondsZ:");
                sb.Append(this.daySecondsZ);
                sb.Append(", DayL:");
                sb.Append(this.simDayL);
                sb.Append(", DayOfMonthL:");
                sb.Append(this.monthDayL);
                sb.Append(", MonthL:");
                sb.Append(this.monthL);
                sb.Append(", YearL:");
                sb.Append(this.yearL);
                
                return sb.ToString();
            }

        };

        /// <summary>
        /// A time zone change, effective from the given simulator time.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TIME_ZONE_CHANGE
        {
            /// <summary>
            /// The simulator time when this time zone change will become effective.
            /// </summary>
            public ulong currentTimeAbs;
            /// <summary>
            /// The offset in minutes from UCT
            /// </summary>
            public int zuluOffsetMinutes;

            public override string ToString()
            {
                return string.Format("TIME_ZONE_CHANGE currentTimeAbs:{0}, zuluOffsetMinutes:{1}", currentTimeAbs, zuluOffsetMinutes);
            }
        }
        
        /// <summary>
		/// Struct to hold the day and time of day
		/// </summary>
        public struct DAY_AND_SECONDS
		{
			// The day of the week
            private Int32 _day;
			// The time of day
            private Int32 _seconds;

            /// <summary>
            /// Read-only, so a day and time pair cannot be changed once built.
            /// </summary>
            public Int32 day { get { return _day; } }
            public Int32 seconds { get { return _seconds; } }

		    public DAY_AND_SECONDS(Int32 day, Int32 seconds)
		    {
                _day = day;
                _seconds = seconds;
		    }

            public override String ToString()
            {
                return String.Format("Day: {0}, Seconds: {1}", _day, _seconds);
            }
		}

		/// <summary>
		/// Struct to hold the day and minutes within a specific time zone.
		/// </summary>
		public struct WEEK_DATA 
		{
			/// <summary>
			/// The day of the week
			/// </summary>
            private Int32 _simDays;
			/// <summary>
			/// The time of day
			/// </summary>
            private Int32 _dayMinutes;

		    /// <summary>
		    /// No range check on set; callers such as ToTimeZone keep simDays within 0-6 and
		    /// dayMinutes within 0-1439.
		    /// </summary>
		    public Int32 simDays
		    {
		        get { return _simDays; }
		        set { _simDays = value; }
		    }

		    public Int32  dayMinutes
		    {
		        get { return _dayMinutes; }
		        set { _dayMinutes = value; }
		    }
		};

        /// <summary>
        /// Sim time as a week clock with 24 hour hh:mm display and day of week.
        /// </summary>
        public struct WEEK_CLOCK
        {
            /// <summary>
			/// The time of the day in 24-hour clock format.
			/// </summary>
            private String _display;
            /// <summary>
			/// The day of the week
			/// </summary>
            private Int32 _simDays;
            /// <summary>
			/// The day time in seconds since midnight
			/// </summary>
            private Int32 _daySeconds;

            public String display
            {
                get { return _display;  }
            }

            public Int32 simDays
            {
                get { return _simDays; }
            }

            public Int32 daySeconds 
            {
                get { return _daySeconds; }
            }

            ///<summary>
            ///
            ///  Pass aiSimDay in to stop structures being created after
            ///  they're destroyed!
            ///</summary>
            public WEEK_CLOCK(Int32 aiSimDay, Int32 daySeconds, Int32 nowSimDay)
            {
                //Catch clock just vended with an invalid time.
                if (aiSimDay > 6)
                {
                    if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.WriteWithThreadId("FSTime.WEEK_CLOCK Creating object configured with invalid time");
                    // Int32.MaxValue in both fields marks the clock as invalid, and the display
                    // shows "??:??", which AdjustDisplayTime passes through unchanged.
                    _simDays = Int32.MaxValue;
                    _daySeconds = Int32.MaxValue;
                    _display = "??:??";
                }
                else
                {
                    // Only forward overflow adds whole weeks; a negative time leaves weeksOffset
                    // at 0.
                    int weeksOffset = 0;
                    if (daySeconds < 0)
                    {
                        //Take count of overflow days.
                        int overFlowDays = (daySeconds / SECONDS_PER_DAY) - 1;
                        // Adding 7 keeps the left operand non-negative for a one-day step back,
                        // because % in C# keeps the sign of the dividend.
                        _simDays = (aiSimDay + overFlowDays + 7) % 7;
                        _daySeconds = (daySeconds % SECONDS_PER_DAY) + (SECONDS_PER_DAY);
                    }
                    else
                    {
                        // For example, 90000 seconds gives 1 overflow day and 3600 seconds, which
                        // is 01:00 the next day.
                        int overFlowDays = daySeconds / SECONDS_PER_DAY;
                        _simDays =  (aiSimDay + overFlowDays) % 7;
                        _daySeconds = daySeconds % SECONDS_PER_DAY;

                        // Passed on so the formatter can mark times that fall in a later week.
                        weeksOffset = overFlowDays / DAYS_PER_WEEK;
                    }

                    _display = DateTimeFormatters.FormatMultiWeekDateTime(_daySeconds, _simDays, weeksOffset, nowSimDay);
                }
            }

            /// <summary>
            /// Initial constructor, creates the object from a FP week minutes reading
            /// </summary>
            /// <param name="fpWeekMinutes">Absolute FP minutes, Sunday-0000z.</param>
            /// <param name="currentSimDay">Number of days on FP Sunday-0000z.</param>
            [Obsolete("Please use DateTime based calculations instead.", true)]
            public WEEK_CLOCK(Int32 fpWeekMinutes, Int32 currentSimDay)
            {
                //Normalises day count.
                if (fpWeekMinutes < 0) fpWeekMinutes += MINUTES_PER_WEEK;
                else if (fpWeekMinutes > MINUTES_PER_WEEK) fpWeekMinutes -= MINUTES_PER_WEEK;

                //Converts plan days (Mon-0000z:Sun-0000z) to sim days (Sun-Sat).
                Int32 planDays = fpWeekMinutes / MINUTES_PER_DAY;
                // Plan days start on Monday and sim days start on Sunday, so the day shifts by
                // one.
                _simDays = FsTime.ConvertPlanDayToSimDay(planDays);

                //Converts week minutes to day minutes.
                Int32 dayMinutes = fpWeekMinutes % MINUTES_PER_DAY;
                _daySeconds = dayMinutes * 60;

                //Creates 24 hour clock representation.
                _display = DateTimeFormatters.To24HourClockDisplay(dayMinutes, this._simDays, currentSimDay);
            }

            public override String ToString()
            {
                return String.Format("WeekDays:{0}, DaySeconds:{1}, Display:{2}", _simDays, _daySeconds, _display);
            }
        }

        /// <summary>
        /// Simple struct to hold a week clock and absolute seconds time. This was a unsigned quad before.
        /// </summary>
        public struct SECONDS
        {
            public Int32 daySeconds;
            public Int64 absSeconds;

            public override string ToString()
            {
                return string.Format("DaySeconds:{0}, AbsSeconds:{1}.", daySeconds, absSeconds);
            }
        }

        /// <summary>
        /// Adjusts the given time (hh:mm) by the given range
        /// 
        /// @param  String		Time string (hh:mm)
        /// @param	int			Range in minutes
        /// @return String		Adjusted time string (hh:mm)
        /// </summary>
        public static string AdjustDisplayTime(string scheduledDepartureTime, int range)
        {
            // The invalid-time marker from WEEK_CLOCK is passed through without adjustment.
            if (scheduledDepartureTime == "??:??")
                return ("??:??");

            // Strips any leading day text, so only "hh:mm" is parsed.
            int dayIndex = scheduledDepartureTime.IndexOf(' ');
            if (dayIndex > -1)
                scheduledDepartureTime = scheduledDepartureTime.Substring(dayIndex + 1);

            // The minutes follow the colon at index 2, so the input must be zero-padded "hh:mm".
            int minutes = Convert.ToInt32(scheduledDepartureTime.Substring(3));
            byte hours = Convert.ToByte(scheduledDepartureTime.Substring(0, 2));

            // Random adjustment from 0 up to |range| - 1 in the sign of range; a range of 0 leaves
            // the time unchanged.
            int adjustment = RandomNumbers.generator.Next(Math.Abs(range));
            if (range < 0)
                adjustment = 0 - adjustment;

            minutes += adjustment;
            // Only one hour of carry is handled, so the result stays valid only while |range| is
            // at most 60. For example, 23:50 plus 15 gives 00:05.
            if (minutes > 59)
            {
                minutes -= 60;
                if (hours == 23)
                    hours = 0;
                else
                    hours++;
            }
            else if (minutes < 0)
            {
                minutes += 60;
                if (hours == 0)
                    hours = 23;
                else
                    hours--;
            }

            // Pads single digits with a leading zero to keep the "hh:mm" width that parsing
            // expects.
            String leadingHourSpace = null;
            if (hours < 10)
                leadingHourSpace = "0";
            String leadingMinuteSpace = null;
            if (minutes < 10)
                leadingMinuteSpace = "0";

            String result = String.Format("{0}{1}:{2}{3}", leadingHourSpace, hours, leadingMinuteSpace, minutes);

            return result;
        }

        /// <summary>
        /// This function returns a validated WEEK_DATA struct which will correctly represent a valid time and day rollover to a different 
        /// time zone. It is used to convert a time in one time zone to another time zone 
        /// </summary>
        /// <param name="zone1SimDays">The day in zone 1 (the origin time zone).</param>
        /// <param name="zone1DayMinutes">The day's minutes in zone 1.</param>
        /// <param name="newZoneOffset">The offset, from zone 1 to the new time zone (zone 2).</param>
        /// <returns>The day and minutes in zone 2.</returns>
        public static WEEK_DATA ToTimeZone(Int32 zone1SimDays, Int32 zone1DayMinutes, Int32 newZoneOffset)
        {
            WEEK_DATA rawData = new WEEK_DATA();

            //Converts time zone 1 to time zone 2.
            int zone2Time = zone1DayMinutes + newZoneOffset;

            //Normalise for a day rollover to a different time zone.
            if (zone2Time >= MINUTES_PER_DAY)
            {
                rawData.dayMinutes = zone2Time - MINUTES_PER_DAY;
                rawData.simDays = zone1SimDays + 1;
                // Wraps from Saturday (6) to Sunday (0).
                if (rawData.simDays > 6)
                    rawData.simDays = 0;
            }
            else if (zone2Time < 0)
            {
                rawData.dayMinutes = zone2Time + MINUTES_PER_DAY;
                if (zone1SimDays == 0)
                    rawData.simDays = 6;
                else
                    rawData.simDays = zone1SimDays - 1;
            }
            else
            {
                rawData.dayMinutes = zone2Time;
                rawData.simDays = zone1SimDays;
            }

            if (TraceLogEx.traceSwitch.TraceVerbose)
            {
                TraceLogEx.Write("Converted zone 1 time {0}, day {1}, time zone offset {2}...", zone1DayMinutes, zone1SimDays, newZoneOffset);
                TraceLogEx.Write("...to zone 2 time {0}, day {1}.", rawData.dayMinutes, rawData.simDays);
            }

            return rawData;
        }

        /// <summary>
        /// Converts a time display (hh:mm) to minutes since midnight.
        /// </summary>
        public static Int32 ToDayMinutes(String display)
		{
			string[] flightTimeSplit = display.Split(new char[] {':'});
			// Expects "h:mm" or "hh:mm"; a missing colon throws IndexOutOfRangeException. For
			// example, "07:30" gives 450.
			int minutes = (Convert.ToInt32(flightTimeSplit[0]) * FsTime.MINUTES_PER_HOUR) + (Convert.ToInt32(flightTimeSplit[1]));
            return minutes;
		}


        /// <summary>
        /// Calculates the minutes difference from day1Time to day2Time, within a week.  Day1Time can be before or after day2Time by up to a week.
        /// 
        /// @param  Int32	The day minutes obsolete
        /// @param  Int32	The day minutes that we will compare to csan
        /// @return Int32	The difference in minutes
        /// </summary>
        public static Int32 CalculateDifference(Int32 day1Time, Int32 day2Time)
		{
			// Absolute difference with no week wrap, so the order of the arguments does not
			// matter.
			if (day1Time > day2Time)
				return (day1Time - day2Time);
			else
				return (day2Time - day1Time);
		}

        /// <summary>
        /// Calculates the minutes difference from time1 to time2, within a week.  Time1 can be before or after time2 by up to a week.
        /// 
        /// @param  Int32	The time obsolete
        /// @param  Int32	The time that we will compare to csan
        /// @return Int32	The difference in minutes
        /// </summary>
        public static Int32 CalculateDifferenceFromMinutes(Int32 day1, Int32 day1Minutes, Int32 day2, Int32 day2Minutes)
		{
			// Turns day and minutes into minutes since Sunday 0000.
			day1Minutes += (day1 * MINUTES_PER_DAY);
            day2Minutes += (day2 * MINUTES_PER_DAY);

            Int32 minutes;
            // When the second time is earlier, it is taken to be in the following week. For
            // example, Saturday 23:00 to Sunday 01:00 gives 10080 - 9960 + 60 = 120.
            if (day2Minutes >= day1Minutes)
                minutes = day2Minutes - day1Minutes;
            else
                minutes = FsTime.MINUTES_PER_WEEK - day1Minutes + day2Minutes;

            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSTime. CalculateDifferenceFormMinutes() time1Day:{0}, day1Minutes:{1}, day2:{2}, time2Minutes:{3}, difference:{4}",
                day1, day1Minutes, day2, day2Minutes, minutes);
			return minutes;
		}

        /// <summary>
        /// Calculates the seconds difference from time1 to time2, within a week.  Day1Time can be before or after Day2Time by up to a week.
        /// 
        /// @param  Int32	The time obsolete
        /// @param  Int32	The time that we will compare to csan
        /// @return Int32	The difference in seconds
        /// </summary>
        public static Int32 CalculateDifferenceFromSeconds(Int32 day1, Int32 day1Seconds, Int32 day2, Int32 day2Seconds)
		{
			day1Seconds += (day1 * SECONDS_PER_DAY);
			day2Seconds += (day2 * SECONDS_PER_DAY);

            // Adds one week when the second time is earlier, so the result is always forward and
            // lies in 0 to 604799.
            if (day2Seconds < day1Seconds)
				day2Seconds += SECONDS_PER_WEEK;

			Int32 seconds = (Int32)(day2Seconds - day1Seconds);
            if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("FSTime.CalculateDifferenceFromSeconds() day1:{0}, day1Seconds:{1}, day2:{2}, day2Seconds:{3}, difference:{4}",
                                            day1, day1Seconds, day2, day2Seconds, seconds);

			return seconds;
		}

		public static Int32 CalculateDifference(Int32 time1Day, Int32 time1Seconds, ref WEEK_CLOCK departureClock)
		{
			// Truncates to whole minutes, so the result is always a multiple of 60 seconds.
			int day1Minutes = time1Seconds / 60;
			int day2Minutes = departureClock.daySeconds / 60;
			int difference = CalculateDifferenceFromMinutes(time1Day, day1Minutes, departureClock.simDays, day2Minutes);
			return difference * 60;
		}

        /// <summary>
        /// Converts the daySeconds to the deltas represented by the specified quad offset.
        /// </summary>
        /// <remarks>Daylight savings are not taken into consideration as there is no way
        /// to gather this from the shared file, as FS has no knowledge of these changes.</remarks>
        /// <param name="timeL"></param>
        /// <param name="timeZoneOffset">Zulu_local offset in minutes.</param>
        /// <returns>FsTime.DAY_AND_SECONDS</returns>
        public static DAY_AND_SECONDS ConvertLocalToZulu(ref DAY_AND_SECONDS timeL, Int32 timeZoneOffset)
        {
		    Int32 simDayZ; 
            // The offset is in minutes, hence * 60.
            Int32 seconds = timeL.seconds + (timeZoneOffset * 60);
            if (seconds < 0)
            {
                simDayZ = DecrementDay(timeL.day);
                seconds += SECONDS_PER_DAY;
            }
            else if (seconds > SECONDS_PER_DAY)
            {
                simDayZ = IncrementDay(timeL.day);
                seconds -= SECONDS_PER_DAY;
            }
            else
            {
                simDayZ = timeL.day;
            }

            DAY_AND_SECONDS timeZ = new DAY_AND_SECONDS(simDayZ, seconds);
            return timeZ;
        }

        /// <summary>
        /// Converts a FS Zulu day and time of day to FS local day and time of day without taking into account
        /// daylight savings. It is not possible to do this because all the SharedFile time feeds are from Flight Simulator
        /// itself and it has absolutely no knowledge of daylight savings.
        /// </summary>
        /// <param name="dayZ">Zulu sim day.</param>
        /// <param name="daySecondsZ">Zulu seconds since midnight.</param>
        /// <param name="timeZoneOffset">The offset in minutes from Local time to Zulu time.</param>
        /// <returns>Local day and seconds since midnight.</returns>
        public static DAY_AND_SECONDS ConvertZuluToLocal(Int32 dayZ, Int32 daySecondsZ, Int32 timeZoneOffset)
        {
            Int32 simDayL;

            Int32 seconds = daySecondsZ - (timeZoneOffset * 60);

            if (seconds < 0)
            {
                simDayL = DecrementDay(dayZ);
                seconds += SECONDS_PER_DAY;
            }
            else if (seconds > SECONDS_PER_DAY)
            {
                simDayL = IncrementDay(dayZ);
                seconds -= SECONDS_PER_DAY;
            }
            else
            {
                simDayL = dayZ;
            }

            DAY_AND_SECONDS timeL = new DAY_AND_SECONDS(simDayL, seconds);

            return timeL;
        }

        public static Int32 ConvertSimDayToPlanDay(Int32 simDay)
		{
			return DecrementDay(simDay);
		}

		/// <summary>
		/// Day index wraps within 0-6; any other input is not normalised.
		/// </summary>
		public static Int32 DecrementDay(Int32 day)
		{
			if (day == 0)
				return 6;
			else
				return day - 1;
		}

		public static Int32 ConvertPlanDayToSimDay(Int32 schedDay)
		{
			return IncrementDay(schedDay);
		}

		public static Int32 IncrementDay(Int32 day)
		{
			if (day == 6)
				return 0;
			else
				return ++day;
		}

        		public static string FormatTimeZone(Int32 timeZone) // GMT offset in minutes
		{
			// The sign is inverted because the offset counts minutes from local to Zulu, so a
			// positive value means west of GMT. Integer division drops half hours; for example,
			// 330 gives "GMT-5".
			if (timeZone > 0)
				return string.Format("GMT-{0}", timeZone / 60);
			
            return string.Format("GMT+{0}", -timeZone / 60);
		}

        		/// <summary>
		/// Adjust the given absolute time to earlier in the week
		/// </summary>
		/// <param name="dayDifference">The number of days to adjust</param>
		/// <param name="absTime">The absolute time in seconds - which will be converted to
        /// the absolute time corresponding with the new day_differnence</param>
		public static void AdjustToEarlier(int dayDifference, ref Int64 absTime)
		{
			// A negative difference is taken as the same day of the following week, so the time
			// always moves back by 0 to 13 days.
			if (dayDifference < 0)
				dayDifference += FsTime.DAYS_PER_WEEK;
			
            absTime -= (dayDifference * SECONDS_PER_DAY);
		}
	}
}
