using System;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// A schedule time as a traffic BGL holds it: a repeat period and a time within that period.
    /// ToStbScaleValue gives the STB scale, the minutes since the start of the period (for weekly
    /// and longer periods the week starts Monday 00:00z, as the plan days do).
    ///
    /// FSX/P3D legs: the repeat byte is the REPEAT_PERIOD and the time is the minutes within it.
    /// FS9 legs: the repeat is a 3-bit day of the plan week (Monday 0) and the time a 13-bit
    /// minute of that day, so an FS9 time always repeats weekly.
    /// </summary>
    [Serializable]
    public class FsScaledTime
    {
        /// <summary>
        /// The repeat periods, numbered as in the BGL repeat byte. The periods below ONE_DAY
        /// repeat several times a day. STATIC (and anything after it) does not repeat;
        /// REPEAT_PERIOD_SIZE is the number of slots in the per-period arrays.
        /// </summary>
        public enum REPEAT_PERIOD : byte
        {
            ONE_HOUR,
            TWO_HOURS,
            THREE_HOURS,
            FOUR_HOURS,
            SIX_HOURS,
            TWELVE_HOURS,
            ONE_DAY,
            ONE_WEEK,
            TWO_WEEKS,
            FIVE_WEEKS,
            EIGHT_WEEKS,
            STATIC,
            REPEAT_PERIOD_SIZE
        };

        public const int SECONDS_IN_DAY = 86400;
        private const int MINUTES_IN_DAY = 1440;
        private const int MINUTES_IN_WEEK = 7 * MINUTES_IN_DAY;

        /// <summary>
        /// Minutes in each period, indexed by REPEAT_PERIOD. A STATIC time is placed in a week.
        /// </summary>
        public static readonly int[] MINUTES_IN_PERIOD =
        {
            60, 120, 180, 240, 360, 720, MINUTES_IN_DAY,
            MINUTES_IN_WEEK, 2 * MINUTES_IN_WEEK, 5 * MINUTES_IN_WEEK, 8 * MINUTES_IN_WEEK,
            MINUTES_IN_WEEK
        };

        /// <summary>
        /// How often each period repeats in a day; 1 for a day and longer.
        /// </summary>
        public static readonly int[] PERIODS_PER_DAY = { 24, 12, 8, 6, 4, 2, 1, 1, 1, 1, 1, 1 };

        /// <summary>
        /// Whole days in each period; 1 for the periods shorter than a day.
        /// </summary>
        public static readonly int[] DAYS_IN_PERIOD = { 1, 1, 1, 1, 1, 1, 1, 7, 14, 35, 56, 7 };

        public static readonly int[] SECONDS_IN_PERIOD =
        {
            60 * 60, 60 * 120, 60 * 180, 60 * 240, 60 * 360, 60 * 720, SECONDS_IN_DAY,
            7 * SECONDS_IN_DAY, 14 * SECONDS_IN_DAY, 35 * SECONDS_IN_DAY, 56 * SECONDS_IN_DAY,
            7 * SECONDS_IN_DAY
        };

        private REPEAT_PERIOD _repeatPeriod;
        private int _minutes;

        public REPEAT_PERIOD RepeatPeriod { get { return _repeatPeriod; } }

        public FsScaledTime(byte repeat, int rawTime, bool isFs9)
        {
            if (isFs9)
            {
                _repeatPeriod = REPEAT_PERIOD.ONE_WEEK;
                _minutes = (repeat % 7) * MINUTES_IN_DAY + rawTime;
            }
            else
            {
                if (repeat >= (byte)REPEAT_PERIOD.REPEAT_PERIOD_SIZE)
                    throw new ArgumentOutOfRangeException("repeat", repeat, "FsScaledTime: Unknown repeat period.");
                _repeatPeriod = (REPEAT_PERIOD)repeat;
                _minutes = rawTime;
            }
            _minutes %= MINUTES_IN_PERIOD[(byte)_repeatPeriod];
        }

        /// <summary>
        /// One slot per repeat period, each holding int.MaxValue ("not yet worked out").
        /// </summary>
        public static int[] InitRepeatPeriodArray()
        {
            int[] array = new int[(int)REPEAT_PERIOD.REPEAT_PERIOD_SIZE];
            for (int i = 0; i < array.Length; i++)
                array[i] = int.MaxValue;
            return array;
        }

        /// <summary>
        /// Minutes since the start of the period.
        /// </summary>
        public int ToStbScaleValue()
        {
            return _minutes;
        }

        /// <summary>
        /// "hh:mm" for a day or less, "Day hh:mm" for a week, and "W2 Day hh:mm" (week of the
        /// period, from 1) for the multi-week periods.
        /// </summary>
        public string ToDisplay()
        {
            switch (_repeatPeriod)
            {
                case REPEAT_PERIOD.ONE_WEEK:
                case REPEAT_PERIOD.STATIC:
                    return DateTimeFormatters.ToScheduleWeekDisplay(_minutes);
                case REPEAT_PERIOD.TWO_WEEKS:
                case REPEAT_PERIOD.FIVE_WEEKS:
                case REPEAT_PERIOD.EIGHT_WEEKS:
                    return string.Format("W{0} {1}", _minutes / MINUTES_IN_WEEK + 1, DateTimeFormatters.ToScheduleWeekDisplay(_minutes % MINUTES_IN_WEEK));
                default:
                    return DateTimeFormatters.To24HourClockDisplay(_minutes);
            }
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", _repeatPeriod, _minutes);
        }
    }
}
