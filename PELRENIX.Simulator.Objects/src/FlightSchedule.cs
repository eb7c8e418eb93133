using PELRENIX.STB.Utilities;
using System;

namespace PELRENIX.Simulator.Objects
{
	/// <summary>
	/// Object wraps a FlightPlan while the plan is scoped to an absolute from/to date range and
	/// providing a scheduleId as an index to the days in that scope.
	/// </summary>
	public class FlightSchedule
	{
		private readonly uint _scheduleId;
		public uint id { get { return _scheduleId; } }

		private readonly FlightPlan	_flightPlan;
		public FlightPlan flightPlan { get { return _flightPlan; } }

		/// <summary>
		/// The schedule id is the plan id plus the period index. Ids from different plans can
		/// collide when one plan's id falls within another's id plus its period count.
		/// </summary>
		public FlightSchedule(FlightPlan flightPlan, byte period)
		{
			_scheduleId = flightPlan.id + period;
			_flightPlan = flightPlan;
		}

		/// <summary>
		/// The period is the index of the repeat window that scheduleDaySeconds falls in. For
		/// example, 9000 seconds is 150 minutes, so with a 60-minute period the index is 2.
		/// </summary>
		public FlightSchedule(FlightPlan flightPlan, uint scheduleDaySeconds)
		{
			uint period = 0;
			// STATIC and the values after it do not repeat, so the period stays 0 and the id
			// equals the plan id.
			if (flightPlan.time.repeatPeriod < FsScaledTime.REPEAT_PERIOD.STATIC)
			{
				uint scheduleMinutes = scheduleDaySeconds / 60;
				// Integer division truncates, so every second inside one window maps to the same
				// period index.
				period = scheduleMinutes / (uint)FsScaledTime.MINUTES_IN_PERIOD[(int)flightPlan.time.repeatPeriod];
			}
			_scheduleId = flightPlan.id + period;
			_flightPlan = flightPlan;
		}

		/// <summary>
		/// The default instance carries id 0 and an empty plan rather than null, so ToString and
		/// flightPlan can be called without a null check.
		/// </summary>
		public FlightSchedule()
		{
			_scheduleId = 0;
			_flightPlan = new FlightPlan();
		}

		public override String ToString()
		{
			return String.Format("Plan:{0}, ScheduleId: {1}", _flightPlan, _scheduleId);
		}

		[Serializable()]
		public class BOARD_DATA
		{
			private readonly uint _scheduleId;
			public uint scheduleId { get { return _scheduleId; } }
			
			private readonly FlightPlan	_flightPlan;
			public FlightPlan flightPlan { get { return _flightPlan; } }
			
			private readonly string _tailReg;
			public string tailReg { get { return _tailReg; } }

			private readonly long _departureAbsTime;
			public long departureAbsTime { get { return _departureAbsTime; } }

			private readonly long _arrivalAbsTime;
			public long arrivalAbsTime { get { return _arrivalAbsTime; } }
			
			private readonly bool _isDeparture;
			public bool isDeparture { get { return _isDeparture; } }

			private readonly FsScaledTime.REPEAT_PERIOD _ut2ScheduleRepeat;
			public FsScaledTime.REPEAT_PERIOD ut2ScheduleRepeat { get { return _ut2ScheduleRepeat; } }

			private readonly string _ut2Database;
			public string ut2Database { get { return _ut2Database; } }

			public string remoteAirportName;

			/// <summary>
			/// Absolute times are stored as given. The ut2 repeat is set to NUM_REPEAT_PERIODS,
			/// which lies outside the real repeat periods and marks the board as not coming from a
			/// ut2 schedule.
			/// </summary>
			public BOARD_DATA(FlightPlan flightPlan, uint period, long depAbsTime, long arrAbsTime, string tailReg, bool isDeparture)
			{
				_flightPlan = flightPlan;
				_scheduleId = flightPlan.id + period;
				_departureAbsTime = depAbsTime;
				_arrivalAbsTime = arrAbsTime;
				_tailReg = tailReg;
				_isDeparture = isDeparture;
				_ut2ScheduleRepeat = FsScaledTime.REPEAT_PERIOD.REPEAT_PERIOD_SIZE;
				_ut2Database = null;
				remoteAirportName = null;
			}

			/// <summary>
			/// The absolute times are taken from depClock and arrClock.
			/// </summary>
			public BOARD_DATA(FlightPlan flightPlan, uint period, ref StbTime.SCHEDULE_CLOCK depClock, 
				ref StbTime.SCHEDULE_CLOCK arrClock, string tailReg, bool isDeparture,
				FsScaledTime.REPEAT_PERIOD ut2ScheduleRepeat, string ut2Database, string remoteAirportName)
			{
				_flightPlan = flightPlan;
				_scheduleId = flightPlan.id + period;
				_departureAbsTime = depClock.absoluteTime;
				_arrivalAbsTime = arrClock.absoluteTime;
				_tailReg = tailReg;
				_isDeparture = isDeparture;
				_ut2ScheduleRepeat = ut2ScheduleRepeat;
				_ut2Database = ut2Database;
				this.remoteAirportName = remoteAirportName;
			}

			public override String ToString()
			{
				return String.Format("Plan:{0}, ScheduleId: {1}, DepAbsTime:{2}, ArrAbsTime:{3}, TailReg:{4}, Departure:{5}, ut2Database:{6}, ut2ScheduleRepeat:{7}",
					_flightPlan, _scheduleId, _departureAbsTime, _arrivalAbsTime, _tailReg, _isDeparture, _ut2Database, _ut2ScheduleRepeat);
			}
		}
	}

	/// <summary>
	/// The combinations of departure and arrival times can be complicated in plans which work across and
	/// over different periods of the week.
	/// </summary>
	public class FlightScheduleTimes
	{
		#region attrs

		private FsTime.WEEK_CLOCK _departureClock;
		public FsTime.WEEK_CLOCK departureClock { get { return _departureClock; } }

		private FsTime.WEEK_CLOCK _arrivalClock;
		public FsTime.WEEK_CLOCK arrivalClock { get { return _arrivalClock; } }

		private FlightPlan _flightPlan;
		private int _simToday;
		private short _timeZoneOffset;

		#endregion

		#region internal methods

		/// <summary>
		/// Only stores its inputs. departureClock and arrivalClock keep their defaults until one of
		/// the Calculate methods runs, and both of those are marked as compile errors.
		/// </summary>
		public FlightScheduleTimes(FlightPlan flightPlan, int simToday, short timeZoneOffset)
		{
			_flightPlan = flightPlan;
			_simToday = simToday;
			_timeZoneOffset = timeZoneOffset;		
		}

		#endregion

		#region local methods
		/// <summary>
		/// Calculate the departure sim clock for the next flight from an airport given
		/// the earliest departure sim clock, and the expected arrival sim clock from that flight.
		/// </summary>
		/// <param name="earlyDepTime">suggested departure clock</param>
		/// <param name="arrivalOffset">flight time in seconds</param>
		[Obsolete("CalculateNextClocks is deprecated, please use DateTime() calculations instead.", true)]
		public void CalculateNextClocks(ref FsTime.DAY_AND_SECONDS earlyDepTime, ushort arrivalOffset)
		{
			_departureClock = _flightPlan.time.GetNextDeparture(ref earlyDepTime, _simToday, _timeZoneOffset);

			// The arrival search starts from the departure just found, so the arrival never comes
			// before it.
			FsTime.DAY_AND_SECONDS latestArrTime = new FsTime.DAY_AND_SECONDS(_departureClock.simDays, _departureClock.daySeconds);
			_arrivalClock = _flightPlan.time.GetNextArrival(ref latestArrTime, _simToday, _timeZoneOffset, arrivalOffset);
		}

		/// <summary>
		/// Calculate the departure sim clock for the previous flight to an airport given
		/// the latest arrival sim clock, and the observed depture sim clock from that flight.
		/// </summary>
		/// <param name="latestArrTime">suggested arrival clock</param>
		/// <param name="arrivalOffset">flight time in seconds</param>
		[Obsolete("CalculatePreviousClocks is deprecated, please use DateTime() calculations instead.", true)]
		public void CalculatePrevClocks(ref FsTime.DAY_AND_SECONDS latestArrTime, ushort arrivalOffset)
		{
			_arrivalClock = _flightPlan.time.GetPreviousArrival(ref latestArrTime, _simToday, _timeZoneOffset, arrivalOffset);

			// Works backwards: the departure search starts from the arrival just found, so the
			// departure is at or before it.
			FsTime.DAY_AND_SECONDS depArrTime = new FsTime.DAY_AND_SECONDS(_arrivalClock.simDays, _arrivalClock.daySeconds);
			_departureClock = _flightPlan.time.GetPreviousDeparture(ref depArrTime, _simToday, _timeZoneOffset);
		}
		#endregion
	}
}
