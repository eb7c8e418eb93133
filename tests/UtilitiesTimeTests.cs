/*
 * Pins the time rules with worked values: each test builds times from fixed numbers and checks the
 * days, seconds and minutes that come back. A change in wrapping, folding or rounding therefore
 * shows up as a wrong number.
 */
using System;
using PELRENIX.STB.Utilities;
using Xunit;

namespace Stb.Tests
{
    /// <summary>
    /// Time and schedule-time rules of PELRENIX.STB.Utilities: zulu/local day roll-over, repeat-period folding and
    /// expansion, BGL time decoding, and the board's rounding.
    /// </summary>
    public class UtilitiesTimeTests
    {
        [Fact]
        public void ZuluToLocalRollsTheDayBothWays()
        {
            // Sunday 00:30z with local an hour behind zulu (offset 60 minutes) is Saturday 23:30.
            FsTime.DAY_AND_SECONDS local = FsTime.ConvertZuluToLocal(0, 1800, 60);
            // Day 0 less one wraps to 6, and 1800 - 3600 = -1800 seconds becomes 86400 - 1800 =
            // 84600.
            Assert.Equal(6, local.day);
            Assert.Equal(84600, local.seconds);

            // Adding the 60 minutes back gives 84600 + 3600 = 88200, past the 86400 of a day, so
            // day 6 wraps to 0 with 1800 seconds.
            FsTime.DAY_AND_SECONDS zulu = FsTime.ConvertLocalToZulu(ref local, 60);
            Assert.Equal(0, zulu.day);
            Assert.Equal(1800, zulu.seconds);

            // 1430 + 20 = 1450 minutes passes 1440, leaving 10 minutes on day 6 + 1, which wraps
            // to 0.
            FsTime.WEEK_DATA next = FsTime.ToTimeZone(6, 1430, 20);
            Assert.Equal(0, next.simDays);
            Assert.Equal(10, next.dayMinutes);
        }

        [Fact]
        public void ScheduleTimesFoldIntoTheirRepeatPeriod()
        {
            // -30 folds to 1440 - 30 = 1410 and 1500 to 1500 - 1440 = 60; adding 1390 to the
            // arrival gives 1450, which folds to 10.
            StbTime daily = new StbTime(FsScaledTime.REPEAT_PERIOD.ONE_DAY, -30, 1500);
            Assert.Equal(1410, daily.departureTime);
            Assert.Equal(60, daily.arrivalTime);
            Assert.Equal(10, daily.AddToArrival(1390));
        }

        [Fact]
        public void ShortPeriodExpandsToEveryRepetitionOfTheWeek()
        {
            StbTime sixHourly = new StbTime(FsScaledTime.REPEAT_PERIOD.SIX_HOURS, 90, 200);
            int[] departures = sixHourly.ExpandDeparturesToWeekMinutes();

            // A six-hour period is 360 minutes, and a 10080-minute week holds 28 of them; the last
            // departure is 90 + 27 * 360 = 9810.
            Assert.Equal(28, departures.Length);
            Assert.Equal(90, departures[0]);
            Assert.Equal(450, departures[1]);
            Assert.Equal(6 * 1440 + 18 * 60 + 90, departures[27]);

            Assert.Single(new StbTime(FsScaledTime.REPEAT_PERIOD.ONE_WEEK, 90, 200).ExpandDeparturesToWeekMinutes());
        }

        [Fact]
        public void Fs9LegTimeIsAWeeklyTimeFromItsDayAndMinute()
        {
            // Day 3 of the plan week (Thursday, the week starts on Monday) at minute 784 (13:04).
            FsScaledTime departure = new FsScaledTime(3, 784, true);
            Assert.Equal(FsScaledTime.REPEAT_PERIOD.ONE_WEEK, departure.RepeatPeriod);
            Assert.Equal(3 * 1440 + 784, departure.ToStbScaleValue());
            Assert.Equal("Thursday 13:04", departure.ToDisplay());

            StbTime leg = new StbTime(departure, new FsScaledTime(3, 900, true));
            Assert.Equal(3 * 1440 + 900, leg.arrivalTime);

            // With the flag false the first argument is a repeat period, not a day.
            FsScaledTime daily = new FsScaledTime((byte)FsScaledTime.REPEAT_PERIOD.ONE_DAY, 600, false);
            Assert.Equal("10:00", daily.ToDisplay());
            // A weekly departure cannot pair with a daily arrival.
            Assert.Throws<ArgumentException>(() => new StbTime(departure, daily));
        }

        [Fact]
        public void BoardRoundsToTheNearestMinuteOnlyWhenAsked()
        {
            // 10:14:30 on the first day of the calendar, shown on that same day.
            ulong absolute = 10 * 3600 + 14 * 60 + 30;
            StbDateTimeAdapter time = new StbDateTimeAdapter(absolute, InitialiserUnits.Seconds);

            // The 30 seconds round 10:14 up to 10:15; with no rounding the seconds are dropped.
            Assert.Equal("10:15", time.FormatForFlightList(absolute, 0, RoundingMethod.NearestMinute));
            Assert.Equal("10:14", time.FormatForFlightList(absolute, 0, RoundingMethod.None));
        }
    }
}
