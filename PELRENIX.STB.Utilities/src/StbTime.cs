/*
 * Represents a schedule entry as a departure and an arrival, each counted in minutes from the
 * start of a repeating period. It can expand those stored minutes into concrete occurrences. The
 * constructors fold both values into the period, so later code can treat them as offsets within
 * one cycle. The ExpandTo methods list the raw occurrences as zulu display strings or week-minute
 * indexes. ExpandDepartureToLocal and ExpandArrivalToLocal find the next occurrence relative to a
 * supplied SIM_TIME and wrap it in SCHEDULE_CLOCK values, which shift zulu minutes by the
 * time-zone offset into a local day and display text. Departure-anchored expansions place the
 * departure first and derive the arrival from it, while arrival-anchored ones work the other way
 * round.
 */
using System;
using System.Linq;

namespace PELRENIX.STB.Utilities
{
    /// <summary>
    /// STB time definition
    /// STB times are minutes of the week in zulu used to represent either arrivals or departures.
    /// They fit within an unsigned short,
    /// </summary>
    [Serializable]
    public class StbTime
    {
        /// <summary>
        /// Repeat period for Schedules. Day Time band repeats daily, week time band monthly,
        /// </summary>
        private FsScaledTime.REPEAT_PERIOD _repeatPeriod;
        public FsScaledTime.REPEAT_PERIOD repeatPeriod { get { return _repeatPeriod; } }

        /// <summary>
        /// Minutes from the start of the repeat period, reduced by NormaliseTimes during
        /// construction so that a value at or past the period length wraps back into it.
        /// </summary>
        private int _departureTime;
        public int departureTime { get { return _departureTime; } }

        private int _arrivalTime;
        public int arrivalTime { get { return _arrivalTime; } }

        /// <summary>
        /// Marked obsolete with the error flag, so any caller fails to compile. The body stores the
        /// values and normalises them like the int overload, but without the negative correction.
        /// </summary>
        [Obsolete("StbTime(FsScaledTime.REPEAT_PERIOD repeatPeriod, UInt16 departureTime, UInt16 arrivalTime) is deprecated, please use StbTime(FsScaledTime.REPEAT_PERIOD repeatPeriod, int departureTime, int arrivalTime) instead.", true)]
        public StbTime(FsScaledTime.REPEAT_PERIOD repeatPeriod,
                       UInt16 departureTime,
                       UInt16 arrivalTime)
        {
            _repeatPeriod = repeatPeriod;
            _departureTime = departureTime;
            _arrivalTime = arrivalTime;
            NormaliseTimes();
        }

        public StbTime(FsScaledTime.REPEAT_PERIOD repeatPeriod,
                       int departureTime,
                       int arrivalTime)
        {
            // A negative time has exactly one period length added to it. With a period length of
            // 60, -5 becomes 55. The correction runs once only, and NormaliseTimes does not touch
            // negative values.
            if (departureTime < 0) departureTime += FsScaledTime.MINUTES_IN_PERIOD[(byte)repeatPeriod]; //187//FSP-2331
            if (arrivalTime < 0) arrivalTime += FsScaledTime.MINUTES_IN_PERIOD[(byte)repeatPeriod]; //187//FSP-2331
            _repeatPeriod = repeatPeriod;
            _departureTime = departureTime;
            _arrivalTime = arrivalTime;
            // Normalising after the fields are assigned keeps both times below the period length,
            // which the modulo arithmetic in the expansion methods assumes.
            NormaliseTimes();
        }

        public StbTime(FsScaledTime departureTime, FsScaledTime arrivalTime)
        {
            // Both scaled times must share one repeat period, because only a single _repeatPeriod
            // is stored and every later wrap uses its length. The message lists the arrival first.
            if (!(departureTime.RepeatPeriod == arrivalTime.RepeatPeriod))
                throw new ArgumentException(string.Format("Mismatch between arrival repeat period {0} and departure repeat period {1}",
                                            arrivalTime, departureTime));     
            
            _repeatPeriod = departureTime.RepeatPeriod;
            // Each FsScaledTime is converted to a minute offset in the scale and then normalised
            // into the period below.
            _departureTime = departureTime.ToStbScaleValue();
            _arrivalTime = arrivalTime.ToStbScaleValue();
            NormaliseTimes();
        }

        public override string ToString()
        {
            return string.Format("repeatPeriod:{0}, departureTime:{1}, arrivalTime:{2}",
                            _repeatPeriod, _departureTime, _arrivalTime);
        }

        /// <summary>
        /// Reduces each time with modulo only when it is at or past the period length. With a
        /// period length of 60, 130 becomes 10. Values already inside the period, and negative
        /// values, are left unchanged.
        /// </summary>
        private void NormaliseTimes()
        {
            if (_departureTime >= FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod])
                _departureTime %= FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod];
            if (_arrivalTime >= FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod])
               _arrivalTime %= FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod];
        }

        /// <summary>
        /// Returns the arrival shifted by the given minutes and wrapped into the period, without
        /// modifying _arrivalTime. With a period length of 60, an arrival of 50 plus 20 gives 70,
        /// which wraps to 10. A negative result is not wrapped.
        /// </summary>
        public int AddToArrival(int minutes)
        {
            int result = _arrivalTime + minutes;
            if (result >= FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod])
                result %= FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod];
            return result;
        }

        public string[] ExpandDeparturesToZulu()
        {
            return ExpandToZulu(_departureTime);
        }

        public string[] ExpandArrivalsToZulu()
        {
            return ExpandToZulu(_arrivalTime);
        }

        /// <summary>
        /// Formats one time as display strings. The array has one slot per repetition in a day, but
        /// the multi-week, one-week and one-day cases fill only slot 0.
        /// </summary>
        private string[] ExpandToZulu(int scaleValue)
        {
            string[] times = new string[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.TWO_WEEKS:
                case FsScaledTime.REPEAT_PERIOD.FIVE_WEEKS:
                case FsScaledTime.REPEAT_PERIOD.EIGHT_WEEKS:
                    // Multi-week periods are formatted by FsScaledTime itself, because a plain
                    // clock display cannot show which day of the multi-week cycle is meant.
                    FsScaledTime odSingle = new FsScaledTime((byte)_repeatPeriod, scaleValue, false);
                    times[0] = odSingle.ToDisplay();
                    break;
                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    times[0] = DateTimeFormatters.ToScheduleWeekDisplay(scaleValue);
                    break;
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    times[0] = DateTimeFormatters.To24HourClockDisplay(scaleValue);
                    break;
                default:
                    // Any other period repeats within the day, so each repetition is the time plus
                    // i whole periods. With a period length of 60 and a time of 15, slot 2 shows
                    // minute 135 on the 24-hour clock.
                    for (int i = 0; i < FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]; i++)
                    {
                        int offset = i * FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod];
                        int weekMinutes = offset + scaleValue;
                        times[i] = DateTimeFormatters.To24HourClockDisplay(weekMinutes);
                    }
                    break;
            }
            return times;
        }

        public int[] ExpandArrivalsToWeekMinutes()
        {
            return ExpandToWeekMinutes(_arrivalTime);
        }

        public int[] ExpandDeparturesToWeekMinutes()
        {
            return ExpandToWeekMinutes(_departureTime);
        }

        /// <summary>
        /// Lists the occurrences of a time as minutes counted from the start of the week.
        /// </summary>
        private int[] ExpandToWeekMinutes(int time)
        {
            int daysInPeriod;
            // ONE_WEEK occurs once, so it needs a single slot. Other periods get one slot per
            // repetition per day across seven days.
            if (_repeatPeriod == FsScaledTime.REPEAT_PERIOD.ONE_WEEK) daysInPeriod = 1;
            else daysInPeriod = FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod] * 7;
            int[] indexes = new int[daysInPeriod];
            int periodsInDay;
            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.TWO_WEEKS:
                case FsScaledTime.REPEAT_PERIOD.FIVE_WEEKS:
                case FsScaledTime.REPEAT_PERIOD.EIGHT_WEEKS:
                    // Multi-week times are copied unchanged into slot 0, and the remaining slots
                    // stay zero.
                    indexes[0] = time;
                    break;
                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    indexes[0] = time;
                    break;
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    // The daily time is repeated on each of the seven days, 1440 minutes apart.
                    // This relies on PERIODS_PER_DAY for ONE_DAY giving at least one slot per day.
                    for (int i = 0; i < 7; i++)
                    {
                        //Minutes per day (constant) * cur day + cur time
                        indexes[i] = (i * 1440) + time;
                    }
                    break;
                default:
                    // Fills the week in day-major order. With periodsInDay 24, a period length of
                    // 60 and a time of 15, day j=1 and repetition i=2 land at index 26 with value
                    // 1440 + 120 + 15 = 1575.
                    for (int j = 0; j < 7; j++)
                    {
                        periodsInDay = FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod];
                        for (int i = 0; i < periodsInDay; i++)
                        {
                            //Minutes per day (constant) * cur day + cur time
                            indexes[(j * periodsInDay) + i] = (j * 1440) + (i * FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod]) + time;
                        }
                    }
                    break;
            }
            return indexes;
        }


        /// <summary>
        /// Chooses the next-departure algorithm by period. Periods not named in the switch go to
        /// the per-repetition loop in ExpandHourDeparturesToLocal.
        /// </summary>
        public ALL_SCHEDULE_CLOCKS ExpandDepartureToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.TWO_WEEKS:
                case FsScaledTime.REPEAT_PERIOD.FIVE_WEEKS:
                case FsScaledTime.REPEAT_PERIOD.EIGHT_WEEKS:

                    return ExpandMultiWeekDeparturesToLocal(ref simTime, arrivalOffset);
                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    return ExpandWeekDeparturesToLocal(ref simTime, arrivalOffset);
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    return ExpandDayDeparturesToLocal(ref simTime, arrivalOffset);

                default:
                    return ExpandHourDeparturesToLocal(ref simTime, arrivalOffset);
            }
        }

        private ALL_SCHEDULE_CLOCKS ExpandMultiWeekDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            // Both arrays take their length from entry 7 of PERIODS_PER_DAY, but only index 0 is
            // filled. The other elements keep their default struct values.
            SCHEDULE_CLOCK[] deps = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[7]];
            SCHEDULE_CLOCK[] arrs = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[7]];
            ALL_SCHEDULE_CLOCKS clocks = new ALL_SCHEDULE_CLOCKS(deps, arrs);

            // absoluteTime is seconds, so it is converted to ticks to build a DateTime. This
            // treats absoluteTime as counted from DateTime's zero point.
            ulong at = (ulong)(simTime.absoluteTime * TimeSpan.TicksPerSecond);
            DateTime locNow = new DateTime((long)at);

            //can't have daySecondsZ in TimeSpan.FromTicks - it's locked to seconds from Jan 1, 0001
            TimeSpan atTimeSpan = TimeSpan.FromTicks((long)at);

            //basic idea is to subtract hours/seconds, then 2/5/8 * days back - get to Monday, 
            //then run through the times from the stb time, checking if it's earlier than locNow, 
            //and adding days if it was wrong. 
            int periodOffset = (int)atTimeSpan.TotalDays % FsScaledTime.DAYS_IN_PERIOD[(byte)_repeatPeriod];
            // TotalDays modulo the period length in days gives how far into the current cycle
            // today is. Stepping back that many days and then back daySecondsZ seconds gives the
            // cycle start used as the base. If the period is 14 days and TotalDays is 100, the
            // base moves 2 days back.
            DateTime startOfWeek = locNow.AddDays(-periodOffset).AddSeconds(-simTime.daySecondsZ);
            DateTime schedDep = startOfWeek.AddMinutes(_departureTime);
            // A departure already past in this cycle is moved to the same point in the next cycle,
            // so the result is never earlier than locNow.
            if (schedDep < locNow)
            {
                schedDep = schedDep.AddDays(FsScaledTime.DAYS_IN_PERIOD[(byte)_repeatPeriod]);
            }
            // The clock receives the minute of the day, whole seconds for the absolute time, and
            // DayOfWeek as an int with Sunday as 0.
            var scheduleMinute = schedDep.Hour * 60 + schedDep.Minute;
            var scheduleAbsoluteTime = schedDep.Ticks / TimeSpan.TicksPerSecond;
            var scheduleDay = (int)schedDep.DayOfWeek;
            deps[0] = new SCHEDULE_CLOCK(scheduleAbsoluteTime, scheduleDay, scheduleMinute,
                                                       ref simTime);

            // The arrival is placed independently from the same base, including arrivalOffset, and
            // is moved forward one cycle only if it is itself earlier than locNow.
            DateTime schedArr = startOfWeek.AddMinutes(_arrivalTime + arrivalOffset);
            if (schedArr < locNow)
            {
                schedArr = schedArr.AddDays(FsScaledTime.DAYS_IN_PERIOD[(byte)_repeatPeriod]);
            }
            var scheduleArriveMinute = schedArr.Hour * 60 + schedArr.Minute;
            var scheduleArriveAbsoluteTime = schedArr.Ticks / TimeSpan.TicksPerSecond;
            var scheduleArriveDay = (int)schedArr.DayOfWeek;
            arrs[0] = new SCHEDULE_CLOCK(scheduleArriveAbsoluteTime, scheduleArriveDay, scheduleArriveMinute,
                                                               ref simTime);
            
            return clocks;
        }

        /// <summary>
        /// Arrival-anchored version of the multi-week case. It picks the next arrival at or after
        /// locNow, then places the departure relative to that arrival rather than relative to now.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandMultiWeekArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] deps = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[7]];
            SCHEDULE_CLOCK[] arrs = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[7]];
            ALL_SCHEDULE_CLOCKS clocks = new ALL_SCHEDULE_CLOCKS(deps, arrs);

            ulong at = (ulong)(simTime.absoluteTime * TimeSpan.TicksPerSecond);
            DateTime locNow = new DateTime((long)at);

            //can't have daySecondsZ in TimeSpan.FromTicks - it's locked to seconds from Jan 1, 0001
            TimeSpan atTimeSpan = TimeSpan.FromTicks((long)at);

            //basic idea is to subtract hours/seconds, then 2/5/8 * days back - get to Monday, 
            //then run through the times from the stb time, checking if it's earlier than locNow, 
            //and adding days if it was wrong. 
            int periodOffset = (int)atTimeSpan.TotalDays % FsScaledTime.DAYS_IN_PERIOD[(byte)_repeatPeriod];
            DateTime startOfWeek = locNow.AddDays(-periodOffset).AddSeconds(-simTime.daySecondsZ);
            DateTime schedArr = startOfWeek.AddMinutes(_arrivalTime + arrivalOffset);
            if (schedArr < locNow)
            {
                schedArr = schedArr.AddDays(FsScaledTime.DAYS_IN_PERIOD[(byte)_repeatPeriod]);
            }
            var scheduleArriveMinute = schedArr.Hour * 60 + schedArr.Minute;
            var scheduleArriveAbsoluteTime = schedArr.Ticks / TimeSpan.TicksPerSecond;
            var scheduleArriveDay = (int)schedArr.DayOfWeek;
            arrs[0] = new SCHEDULE_CLOCK(scheduleArriveAbsoluteTime, scheduleArriveDay, scheduleArriveMinute,
                                                               ref simTime);


            DateTime schedDep = startOfWeek.AddMinutes(_departureTime);
            // A departure that would fall after the chosen arrival is moved back one whole cycle,
            // so the pair always reads departure before arrival.
            if (schedDep > schedArr)
            {
                schedDep = schedDep.AddDays(-FsScaledTime.DAYS_IN_PERIOD[(byte)_repeatPeriod]);
            }
            var scheduleMinute = schedDep.Hour * 60 + schedDep.Minute;
            var scheduleAbsoluteTime = schedDep.Ticks / TimeSpan.TicksPerSecond;
            var scheduleDay = (int)schedDep.DayOfWeek;
            deps[0] = new SCHEDULE_CLOCK(scheduleAbsoluteTime, scheduleDay, scheduleMinute,
                                                       ref simTime);

            return clocks;
        }

        /// <summary>
        /// Finds a weekly departure only if it falls within the 24 hours after now. Otherwise it
        /// returns clocks whose arrays hold only default entries.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandWeekDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] deps = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[7]];
            SCHEDULE_CLOCK[] arrs = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[7]];
            ALL_SCHEDULE_CLOCKS clocks = new ALL_SCHEDULE_CLOCKS(deps, arrs);

            // Start of the current zulu day in absolute seconds, with the current minute of that
            // day below it.
            long scheduleZuluStartOfDay = (simTime.absoluteTime - simTime.daySecondsZ);
            int todayStartMinutesZ = simTime.daySecondsZ / 60;

            int todayPlan = FsTime.ConvertSimDayToPlanDay(simTime.simDayZ);
            // These give now, the end of today and now plus 24 hours, all as week minutes. With
            // todayPlan 2 and daySecondsZ 36000, they are 3480, 4320 and 4920.
            int todayStartZPlan = todayPlan * 1440 + todayStartMinutesZ;
            int todayEndWeek = (todayPlan * 1440) + 1440;
            int todayEndZPlan = todayStartZPlan + 1440;

            long departureTime;
            //is it today?
            if (_departureTime >= todayStartZPlan && _departureTime < todayEndWeek)
            {
                // Departure is later today. Its absolute time is the day start plus the clock
                // minute converted to seconds, and it keeps today's sim day.
                int zuluMinutesOfClock = _departureTime % 1440;
                departureTime = scheduleZuluStartOfDay + zuluMinutesOfClock * 60;
                
                deps[0] = new SCHEDULE_CLOCK(departureTime, simTime.simDayZ, zuluMinutesOfClock, ref simTime);
            }
            else
            {

                // When today is the last day of the week, tomorrow starts at week minute 0, so the
                // look-ahead window is shifted down by a whole week.
                if (todayEndWeek == WeekTimes.WeekMinutes)
                {
                    todayEndWeek = 0;
                    todayEndZPlan -= WeekTimes.WeekMinutes;
                }
                // Departure falls tomorrow within the 24-hour window. In the example above, a
                // departure of 4500 lands here at clock minute 180, one SECONDS_IN_DAY after
                // today's start.
                if (_departureTime >= todayEndWeek && _departureTime < todayEndZPlan)
                {
                    scheduleZuluStartOfDay += FsScaledTime.SECONDS_IN_DAY;
                    int nextDay = FsTime.IncrementDay(simTime.simDayZ);
                    int zuluMinutesOfClock = _departureTime % 1440;
                    departureTime = scheduleZuluStartOfDay + zuluMinutesOfClock * 60;
                    
                    deps[0] = new SCHEDULE_CLOCK(departureTime, nextDay, zuluMinutesOfClock, ref simTime);
                }
                else return clocks;
            }
            //calc duration
            int  durationMinutes;
            // Duration runs forward from departure to arrival plus arrivalOffset. When the arrival
            // is not after the departure, the trip wraps past the end of the week, and equal times
            // count as a full week.
            if (_arrivalTime > _departureTime) durationMinutes = _arrivalTime - _departureTime + arrivalOffset;
            else durationMinutes = WeekTimes.WeekMinutes - _departureTime + _arrivalTime + arrivalOffset;

            // The arrival's absolute time is derived from the departure rather than recomputed, so
            // the pair stays consistent across midnight and week boundaries.
            long arrivalTime = departureTime + durationMinutes * 60;

            // The arrival clock's day and minute come from the stored _arrivalTime, converted from
            // plan day to sim day.
            int arrivalPlanDay = _arrivalTime / 1440;
            int arrivalZuluDay = FsTime.ConvertPlanDayToSimDay(arrivalPlanDay);
            int arrivalZuluMinutesOfClock = _arrivalTime % 1440;

            arrs[0] = new SCHEDULE_CLOCK(arrivalTime, arrivalZuluDay,
                                                          arrivalZuluMinutesOfClock, ref simTime);

            return clocks;

        }

        /// <summary>
        /// Daily case. The departure happens today unless its minute is earlier than the current
        /// zulu minute. An equal minute still counts as today.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandDayDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] deps = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[6]];
            SCHEDULE_CLOCK[] arrs = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[6]];
            ALL_SCHEDULE_CLOCKS clocks = new ALL_SCHEDULE_CLOCKS(deps, arrs);

            long sched_dayStart;

            int nowMinutesZ = simTime.daySecondsZ / 60;
            int nextScheduleSimDay;
            if (_departureTime < nowMinutesZ)
            {
                nextScheduleSimDay = FsTime.IncrementDay(simTime.simDayZ);
                sched_dayStart = (simTime.absoluteTime - simTime.daySecondsZ) +
                                     FsScaledTime.SECONDS_IN_DAY;
            }
            else
            {
                nextScheduleSimDay = simTime.simDayZ;
                sched_dayStart = simTime.absoluteTime - simTime.daySecondsZ;
            }

            long schedAbsTime = sched_dayStart + (_departureTime) * 60;
            
            deps[0] = new SCHEDULE_CLOCK(schedAbsTime, nextScheduleSimDay, _departureTime, ref simTime);

            // The arrival includes arrivalOffset and is wrapped into the period. If it ends up
            // earlier than the departure, it belongs to the following day. For example, a
            // departure of 1380 with an arrival of 60 puts the arrival on the next sim day.
            int arrival = AddToArrival(arrivalOffset);
            if (arrival < _departureTime)
            {
                nextScheduleSimDay = FsTime.IncrementDay(nextScheduleSimDay);
                sched_dayStart += FsScaledTime.SECONDS_IN_DAY;
            }
            schedAbsTime = sched_dayStart + (arrival) * 60;
            arrs[0] = new SCHEDULE_CLOCK(schedAbsTime, nextScheduleSimDay, arrival, ref simTime);
            
            return clocks;
        }

        /// <summary>
        /// Case for periods that repeat within a day. Each repetition i produces one departure
        /// clock and one arrival clock.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandHourDeparturesToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] deps = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            SCHEDULE_CLOCK[] arrs = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            ALL_SCHEDULE_CLOCKS clocks = new ALL_SCHEDULE_CLOCKS(deps, arrs);

            long scheduleZuluStartOfDay = (simTime.absoluteTime - simTime.daySecondsZ);
            int iterations = FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod];
            for (int i = 0; i < iterations; i++)
            {
                int todayStartMinutesZ = simTime.daySecondsZ / 60;
                int offset = i * FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod];
                int schedDepZuluStartMins = offset + _departureTime;


                // A repetition whose start minute is strictly after the current minute is today.
                // An equal or earlier minute is moved to tomorrow, unlike the daily case, where an
                // equal minute counts as today.
                int nextScheduleSimDay;
                long schedAbsTime;
                //is it today?
                if (schedDepZuluStartMins > todayStartMinutesZ)
                {
                    nextScheduleSimDay = simTime.simDayZ;
                    schedAbsTime = scheduleZuluStartOfDay + (schedDepZuluStartMins) * 60;
                }
                else
                {
                    nextScheduleSimDay = FsTime.IncrementDay(simTime.simDayZ);
                    schedAbsTime = scheduleZuluStartOfDay + FsScaledTime.SECONDS_IN_DAY +
                                                  (schedDepZuluStartMins) * 60;
                }
                deps[i] = new SCHEDULE_CLOCK(schedAbsTime, nextScheduleSimDay,
                                                             schedDepZuluStartMins, ref simTime);
                int schedEndZuluMinutes;
                // An arrival earlier than the departure belongs to the next repetition, so one
                // period length is added.
                if (_arrivalTime < _departureTime) schedEndZuluMinutes = offset + FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod] + _arrivalTime;
                else schedEndZuluMinutes = offset + _arrivalTime;
                
                int nextArriveDaySim;
                // Minutes past 1440 roll onto the next sim day. With a period length of 60, a
                // departure of 50, an arrival of 10 and i=23, this gives 1380 + 60 + 10 = 1450,
                // which becomes minute 10 of the next day. Exactly 1440 is not rolled.
                if (schedEndZuluMinutes > 1440)
                {
                    nextArriveDaySim = FsTime.IncrementDay(nextScheduleSimDay);
                    schedEndZuluMinutes = schedEndZuluMinutes - 1440; //minutes after midnight to zulu
                }
                else nextArriveDaySim = nextScheduleSimDay;

                //calc duration
                int durationMin;
                // Duration includes arrivalOffset and wraps by one period length. The example
                // above gives 60 - 50 + 10 = 20 minutes, and the arrival's absolute time is the
                // departure's plus that duration.
                if (_arrivalTime > _departureTime) durationMin = _arrivalTime - _departureTime + arrivalOffset;
                else durationMin = FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod] - _departureTime + _arrivalTime + arrivalOffset;

                var schedArriveAbsoluteTime = schedAbsTime + durationMin * 60;
                arrs[i] = new SCHEDULE_CLOCK(schedArriveAbsoluteTime, nextArriveDaySim,
                                                               schedEndZuluMinutes, ref simTime);

            }

            return clocks;
        }

        /// <summary>
        /// Chooses the next-arrival algorithm by period. Periods not named in the switch go to
        /// ExpandHourArrivalsToLocal.
        /// </summary>
        public ALL_SCHEDULE_CLOCKS ExpandArrivalToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            switch (_repeatPeriod)
            {
                case FsScaledTime.REPEAT_PERIOD.TWO_WEEKS:
                case FsScaledTime.REPEAT_PERIOD.FIVE_WEEKS:
                case FsScaledTime.REPEAT_PERIOD.EIGHT_WEEKS:
                    return ExpandMultiWeekArrivalsToLocal(ref simTime, arrivalOffset);
                case FsScaledTime.REPEAT_PERIOD.ONE_WEEK:
                    return ExpandWeekArrivalsToLocal(ref simTime, arrivalOffset);
                case FsScaledTime.REPEAT_PERIOD.ONE_DAY:
                    return ExpandDayArrivalsToLocal(ref simTime, arrivalOffset);

                default:
                    return ExpandHourArrivalsToLocal(ref simTime, arrivalOffset);
            }

        }

        /// <summary>
        /// Daily case anchored on arrival. The arrival, including arrivalOffset, is today unless
        /// its minute is already earlier than now. The departure is then placed on or before the
        /// arrival's day.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandDayArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] deps = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[6]];
            SCHEDULE_CLOCK[] arrs = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[6]];
            ALL_SCHEDULE_CLOCKS clocks = new ALL_SCHEDULE_CLOCKS(deps, arrs);

            long sched_dayStart;

            int arrival = AddToArrival(arrivalOffset);
            int nextScheduleSimDay;
            int nowMindeps = simTime.daySecondsZ / 60;
            if (arrival < nowMindeps)
            {
                nextScheduleSimDay = FsTime.IncrementDay(simTime.simDayZ);
                sched_dayStart = (simTime.absoluteTime - simTime.daySecondsZ) +
                                     FsScaledTime.SECONDS_IN_DAY;
            }
            else
            {
                nextScheduleSimDay = simTime.simDayZ;
                sched_dayStart = simTime.absoluteTime - simTime.daySecondsZ;
            }

            long schedAbsTime = sched_dayStart + (arrival) * 60;
            arrs[0] = new SCHEDULE_CLOCK(schedAbsTime, nextScheduleSimDay, arrival, ref simTime);

            // A departure later in the day than the arrival must have left on the previous day, so
            // both the sim day and the day start move back one day.
            if (_departureTime > arrival)
            {
                nextScheduleSimDay = FsTime.DecrementDay(nextScheduleSimDay);
                sched_dayStart -= FsScaledTime.SECONDS_IN_DAY;
            }
            schedAbsTime = sched_dayStart + (_departureTime) * 60;
            deps[0] = new SCHEDULE_CLOCK(schedAbsTime, nextScheduleSimDay, _departureTime, ref simTime);
            
            return clocks;
        }

        /// <summary>
        /// Weekly case anchored on arrival. It uses the same 24-hour look-ahead window as
        /// ExpandWeekDeparturesToLocal, applied to the arrival with arrivalOffset included, and
        /// returns default clocks when the arrival is outside the window.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandWeekArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] deps = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[7]];
            SCHEDULE_CLOCK[] arrs = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[7]];
            ALL_SCHEDULE_CLOCKS clocks = new ALL_SCHEDULE_CLOCKS(deps, arrs);

            long scheduleZuluStartOfDay = (simTime.absoluteTime - simTime.daySecondsZ);
            int todayStartMinutesZ = simTime.daySecondsZ / 60;

            int todayPlan = FsTime.ConvertSimDayToPlanDay(simTime.simDayZ);
            int todayStartZPlan = todayPlan * 1440 + todayStartMinutesZ;
            int todayEndWeek = (todayPlan * 1440) + 1440;
            int todayEndZPlan = todayStartZPlan + 1440;

            int arrival = AddToArrival(arrivalOffset);
            long arrivalTime;
            //is it today?
            if (arrival >= todayStartZPlan && arrival < todayEndWeek)
            {
                int zuluMinutesOfClock = arrival % 1440;
                arrivalTime = scheduleZuluStartOfDay + zuluMinutesOfClock * 60;

                arrs[0] = new SCHEDULE_CLOCK(arrivalTime, simTime.simDayZ, zuluMinutesOfClock, ref simTime);
            }
            else
            {
                // Same end-of-week wrap as in the departure variant, so an arrival early in the
                // next week is still found from the last day.
                if (todayEndWeek == WeekTimes.WeekMinutes)
                {
                    todayEndWeek = 0;
                    todayEndZPlan -= WeekTimes.WeekMinutes;
                }
                if (arrival >= todayEndWeek && arrival < todayEndZPlan)
                {
                    scheduleZuluStartOfDay += FsScaledTime.SECONDS_IN_DAY;
                    int nextDay = FsTime.IncrementDay(simTime.simDayZ);
                    int zuluMinutesOfClock = arrival % 1440;
                    arrivalTime = scheduleZuluStartOfDay + zuluMinutesOfClock * 60;

                    arrs[0] = new SCHEDULE_CLOCK(arrivalTime, nextDay, zuluMinutesOfClock, ref simTime);
                }
                else return clocks;
            }

            //calc duration
            int durationMinutes;
            // arrivalOffset is already part of arrival here, so it is not added again. When the
            // departure is not before the arrival, the trip spans the week boundary.
            if (_departureTime < arrival) durationMinutes = arrival - _departureTime;
            else durationMinutes = WeekTimes.WeekMinutes - _departureTime + arrival;
            
            // The departure's absolute time is counted back from the arrival, which keeps the pair
            // consistent when the departure fell on an earlier day.
            long departureTime = arrivalTime - durationMinutes * 60;

            int departurePlanDay = _departureTime / 1440;
            int departureZuluDay = FsTime.ConvertPlanDayToSimDay(departurePlanDay);
            int departureZuluMinutesOfClock = _departureTime % 1440;

            deps[0] = new SCHEDULE_CLOCK(departureTime, departureZuluDay,
                                                         departureZuluMinutesOfClock, ref simTime);

            return clocks;
        }

        /// <summary>
        /// Per-repetition case anchored on arrival. Each repetition's arrival is found first, then
        /// its departure is counted back from that arrival.
        /// </summary>
        private ALL_SCHEDULE_CLOCKS ExpandHourArrivalsToLocal(ref FsTime.SIM_TIME simTime, int arrivalOffset)
        {
            SCHEDULE_CLOCK[] deps = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            SCHEDULE_CLOCK[] arrs = new SCHEDULE_CLOCK[FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod]];
            ALL_SCHEDULE_CLOCKS clocks = new ALL_SCHEDULE_CLOCKS(deps, arrs);

            int arrivalSchedDay;
            int schedArrMins;
            int schedDepMins;
            long schedArriveAbsoluteTime;
            long schedDepartureAbsoluteTime;
            int arrival = AddToArrival(arrivalOffset);
            long scheduleZuluStartOfDay = (simTime.absoluteTime - simTime.daySecondsZ);
            int repeatCount = FsScaledTime.PERIODS_PER_DAY[(byte)_repeatPeriod];
            for (int i = 0; i < repeatCount; i++)
            {
                int todayStartMinutesZ = simTime.daySecondsZ / 60;
                int offset = i * FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod];
                // Arrival minute for repetition i, with arrivalOffset already applied and wrapped
                // through AddToArrival. It is today if strictly after the current minute,
                // otherwise tomorrow.
                schedArrMins = offset + arrival;

                int nextScheduleSimDay;
                //is it today?
                if (schedArrMins > todayStartMinutesZ)
                {
                    nextScheduleSimDay = simTime.simDayZ;
                    schedArriveAbsoluteTime = scheduleZuluStartOfDay + (schedArrMins) * 60;
                }
                else
                {
                    nextScheduleSimDay = FsTime.IncrementDay(simTime.simDayZ); // add day.
                    schedArriveAbsoluteTime = scheduleZuluStartOfDay + FsScaledTime.SECONDS_IN_DAY +
                                                  (schedArrMins) * 60;
                }

                arrs[i] = new SCHEDULE_CLOCK(schedArriveAbsoluteTime, nextScheduleSimDay,
                                                               schedArrMins, ref simTime);

                // A departure later in the period than the arrival belongs to the previous
                // repetition, so one period length is subtracted.
                if (_departureTime > arrival)
                {
                    schedDepMins = offset - FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod] + _departureTime;
                }
                else
                {
                    schedDepMins = offset + _departureTime;
                }


                // A negative minute means the departure is on the previous day. With a period
                // length of 60, an arrival of 10, a departure of 50 and i=0, the result is -10,
                // which becomes minute 1430 on the previous sim day. arrivalSchedDay holds that
                // departure day.
                if (schedDepMins < 0)
                {
                    arrivalSchedDay = FsTime.DecrementDay(nextScheduleSimDay); // reduce day.
                    schedDepMins = schedDepMins + 1440;
                }
                else arrivalSchedDay = nextScheduleSimDay;

                int durationMin;
                // Duration wraps by one period length. In that example it is 60 - 50 + 10 = 20
                // minutes, and the departure's absolute time is the arrival's minus 1200 seconds.
                if (_departureTime < arrival) durationMin = arrival - _departureTime;
                else durationMin = FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod] - _departureTime + arrival;

                schedDepartureAbsoluteTime = schedArriveAbsoluteTime - durationMin * 60;
                deps[i] = new SCHEDULE_CLOCK(schedDepartureAbsoluteTime, arrivalSchedDay,
                                                             schedDepMins, ref simTime);

            }

            return clocks;
        }


        /// <summary>
        /// Reduces a week minute to its position within one period. With a period length of 60,
        /// 1575 gives 15. Because C# % keeps the sign, negative input stays negative.
        /// </summary>
        public static int ToScale(FsScaledTime.REPEAT_PERIOD repeatPeriod, int fpWeekMinutes)
        {
            int result = fpWeekMinutes % FsScaledTime.MINUTES_IN_PERIOD[(byte)repeatPeriod];
            return result;
        }

        /// <summary>
        /// The obsolete members below are marked with the error flag, so callers fail to compile.
        /// They return a WEEK_CLOCK built from local week minutes.
        /// </summary>
        [Obsolete("GetNextDeparture is deprecated, please use DateTime() calculations instead.", true)]
        public FsTime.WEEK_CLOCK GetNextDeparture(ref FsTime.DAY_AND_SECONDS timeL, int simToday, int timeZoneOffset)
        {
            return NextEvent(ref timeL, true, simToday, timeZoneOffset, 0);
        }

        [Obsolete("GetPreviousArrival is deprecated, please use DateTime() calculations instead.", true)]
        public FsTime.WEEK_CLOCK GetNextArrival(ref FsTime.DAY_AND_SECONDS timeL, int simToday, int timeZoneOffset, int arrivalOffset)
        {
            return NextEvent(ref timeL, false, simToday, timeZoneOffset, arrivalOffset);
        }

        [Obsolete("NextEvent is deprecated, please use DateTime() calculations instead.", true)]
        private FsTime.WEEK_CLOCK NextEvent(ref FsTime.DAY_AND_SECONDS timeL, bool isDeparture,
                                         int simToday, int timeZoneOffset, int arrivalOffset)
        {
            // Finds the next occurrence strictly after now. It converts local time to zulu week
            // minutes, then locates the current position within the period.
            int checkTime;
            if (isDeparture) checkTime = _departureTime;
            else checkTime = _arrivalTime;
            FsTime.DAY_AND_SECONDS timeZ = FsTime.ConvertLocalToZulu(ref timeL, timeZoneOffset); // FSP-2331 (plus arrivalOffset add'pt?) includes TZOffset 187
            int zuluPlanDay = FsTime.ConvertSimDayToPlanDay(timeZ.day);
            int zuluPlanMinutes = timeZ.seconds / 60;
            int nowZuluPlan = zuluPlanDay * 1440 + zuluPlanMinutes;
            int offsetZ = ToScale(_repeatPeriod, nowZuluPlan);
            int zuluWait;
            // If the target is still ahead in this period, the base is the period start. Otherwise
            // the base is the next period start. With a period length of 60, now 1575 and a target
            // of 40, the base is 1560, giving 1600. An equal position moves to the next period.
            if (offsetZ < checkTime) zuluWait = nowZuluPlan - offsetZ;
            else
                zuluWait = nowZuluPlan + (FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod] - offsetZ); // Fix FSP-2331
            // Keeps the base inside the week by adding or removing one WeekMinutes.
            if (zuluWait < 0) zuluWait += WeekTimes.WeekMinutes;
            else if (zuluWait > WeekTimes.WeekMinutes) zuluWait -= WeekTimes.WeekMinutes;
            // Subtracting timeZoneOffset turns the zulu week minute back into local terms.
            // Arrivals add arrivalOffset.
            int waitTime = zuluWait + checkTime - timeZoneOffset;
            if (!isDeparture) waitTime += arrivalOffset;

            FsTime.WEEK_CLOCK departTime = new FsTime.WEEK_CLOCK(waitTime, simToday); // "Wait time" is actually weekDay minutes - (TimeZone offset)!!  Boo, hiss.

            return departTime;
        }

        [Obsolete("GetPreviousDeparture is deprecated, please use DateTime() calculations instead.", true)]
        public FsTime.WEEK_CLOCK GetPreviousDeparture(ref FsTime.DAY_AND_SECONDS timeL, int simToday, int timeZoneOffset)
        {
            return PrevEvent(ref timeL, true, simToday, timeZoneOffset, 0);
        }

        [Obsolete("GetPreviousArrival is deprecated, please use DateTime() calculations instead.", true)]
        public FsTime.WEEK_CLOCK GetPreviousArrival(ref FsTime.DAY_AND_SECONDS timeL, int simToday, int timeZoneOffset, int arrivalOffset)
        {
            return PrevEvent(ref timeL, false, simToday, timeZoneOffset, arrivalOffset);
        }

        /// <summary>
        /// Finds the most recent occurrence strictly before now, using the same base selection as
        /// NextEvent and then stepping back one period.
        /// </summary>
        [Obsolete("PrevEvent is deprecated, please use DateTime based calculations instead.", true)]
        private FsTime.WEEK_CLOCK PrevEvent(ref FsTime.DAY_AND_SECONDS timeL, bool isDeparture, 
                                         int simToday, int timeZoneOffset, int arrivalOffset)
        {
            int checkTime;
            if (isDeparture) checkTime = _departureTime;
            else checkTime = _arrivalTime;
            FsTime.DAY_AND_SECONDS timeZ = FsTime.ConvertLocalToZulu(ref timeL, timeZoneOffset);
            int zuluPlanDay = FsTime.ConvertSimDayToPlanDay(timeZ.day);
            int zuluPlanMinutes = timeZ.seconds / 60;
            int nowZuluPlan = zuluPlanDay * 1440 + zuluPlanMinutes;
            int offsetZ = ToScale(_repeatPeriod, nowZuluPlan);
            int zuluWait;
            // With a period length of 60 and now 1575 (position 15), a target of 10 gives a base
            // of 1620, then 1620 - 60 + 10 = 1570. A target of 40 gives a base of 1560, then 1540.
            // A target of 15 gives 1515.
            if (checkTime < offsetZ) zuluWait = nowZuluPlan + FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod] - offsetZ;
            else zuluWait = nowZuluPlan  - offsetZ;
            if (zuluWait < 0) zuluWait += WeekTimes.WeekMinutes;
            else if (zuluWait > WeekTimes.WeekMinutes) zuluWait -= WeekTimes.WeekMinutes;
            int waitTime = zuluWait - FsScaledTime.MINUTES_IN_PERIOD[(byte)_repeatPeriod] + checkTime - timeZoneOffset;  // Fix FSP-2331 // "Wait time" is actually weekDay minutes - (TimeZone offset)!!  Boo, hiss
            if (!isDeparture) waitTime += arrivalOffset;

            FsTime.WEEK_CLOCK departTime = new FsTime.WEEK_CLOCK(waitTime, simToday);

            return departTime;
        }


        /// <summary>
        /// One scheduled event expressed as a local sim day, local seconds of the day, an absolute
        /// time in seconds and a display string.
        /// </summary>
        public struct SCHEDULE_CLOCK
        {
            private string _display;
            public string display { get { return _display; } }

            private int _simDay;
            public int simDay { get { return _simDay; } }

            private int _daySeconds;
            public int daySeconds { get { return _daySeconds; } }

            private long _absoluteTime;
            public long absoluteTime { get { return _absoluteTime; } }

            /// <summary>
            /// Stores the given values as they are, with no time-zone shift. Both daySeconds and
            /// absoluteTime are taken as int here.
            /// </summary>
            public SCHEDULE_CLOCK(string display, int simDay, int daySeconds, int absoluteTime)
            {
                _display = display;
                _simDay = simDay;
                _absoluteTime = absoluteTime;
                _daySeconds = daySeconds;
            }

            public SCHEDULE_CLOCK(long schedAbsTime, int zuluSchedSimDay, int zuluSchedDayMinutes,
                                  ref FsTime.SIM_TIME simTime)
            {
                // Local minutes are the zulu minutes minus the time-zone offset. They may fall
                // outside the day and are corrected below.
                int localScheduleMinutesOfClock = zuluSchedDayMinutes - simTime.timeZoneOffset;
                int localSchedulSimDay;
                // A zulu minute of 30 with an offset of 120 gives -90. That moves back one sim
                // day, and -90 % 1440 + 1440 gives 1350. In the other direction, 1520 moves
                // forward one day to minute 80. Exactly 1440 is left unchanged.
                if (localScheduleMinutesOfClock < 0)
                {
                    localSchedulSimDay = FsTime.DecrementDay(zuluSchedSimDay);
                    localScheduleMinutesOfClock = localScheduleMinutesOfClock % 1440 + 1440; // % there to ensure positive
                } else if (localScheduleMinutesOfClock > 1440)
                {
                    localSchedulSimDay = FsTime.IncrementDay(zuluSchedSimDay);
                    localScheduleMinutesOfClock = localScheduleMinutesOfClock % 1440;
                }
                else localSchedulSimDay = zuluSchedSimDay;
                _simDay = localSchedulSimDay;
                _absoluteTime = schedAbsTime;
                _daySeconds = localScheduleMinutesOfClock * 60;
                // The day is shown only when the event's local day differs from the simulator's
                // current local day.
                if (localSchedulSimDay == simTime.simDayL)
                    _display = DateTimeFormatters.To24HourClockDisplay(localScheduleMinutesOfClock);
                else
                    _display = DateTimeFormatters.To24HourClockDisplay(localScheduleMinutesOfClock,
                                                                       localSchedulSimDay);
            }

            public override string ToString()
            {
                return string.Format("Display:{0}, WeekDay:{1}, absTime:{2}", _display, _simDay, _absoluteTime);
            }
        }


        /// <summary>
        /// Pairs the departure and arrival clock arrays produced by one expansion. The two arrays
        /// are filled in step, with index i of each belonging to the same repetition.
        /// </summary>
        public struct ALL_SCHEDULE_CLOCKS
        {
            public SCHEDULE_CLOCK[] departureClocks;
            public SCHEDULE_CLOCK[] arrivalClocks;

            public ALL_SCHEDULE_CLOCKS(SCHEDULE_CLOCK[] departureClock, SCHEDULE_CLOCK[] arrivalClock)
            {
                departureClocks = departureClock;
                arrivalClocks = arrivalClock;
            }

            /// <summary>
            /// Formats the two array references themselves, not the clocks they contain.
            /// </summary>
            public override string ToString()
            {
                return string.Format("ALL_SCHEDULE_CLOCKS: Departures {0}, Arrivals {1}",
                    departureClocks, arrivalClocks);
            }
        }

    }
}
