/*
 * Wraps a DateTime counted from 1/1/0001, built from seconds or ticks, and formats it either as is
 * or rounded to the nearest minute. The rounded value is computed on the first NearestMinute
 * request, cached in _dtRoundedToMinutes and reused by every formatter. SetToMidnight clears that
 * cache because it changes _dt in place. AddMinutes and AddSeconds return new instances and leave
 * this one unchanged. Text output goes through DateTimeFormatters or DateTime.ToString.
 */
using System;

namespace PELRENIX.STB.Utilities
{
	public class StbDateTimeAdapter
	{
		private DateTime _dt;
		/// <summary>
		/// Null until a NearestMinute call fills it, and reset whenever _dt changes in place.
		/// </summary>
		private DateTime? _dtRoundedToMinutes;

		/// <summary>
		/// Leaves _dt at DateTime.MinValue, the default.
		/// </summary>
		public StbDateTimeAdapter()
		{
		}

		private StbDateTimeAdapter(DateTime dt)
		{
			_dt = dt;
		}

		public StbDateTimeAdapter(ulong time, InitialiserUnits unitType)
		{
			// Any unit other than Seconds or Ticks leaves _dt at DateTime.MinValue.
			switch(unitType)
			{
				case InitialiserUnits.Seconds:
				{
					// A DateTime tick is 100 ns, so 1 second is 10,000,000 ticks.
					ulong ticks = time * 10000000;
					_dt = new DateTime((long)ticks);
					break;
				}
				case InitialiserUnits.Ticks:
				{
					_dt = new DateTime((long)time);
					break;
				}
			}
		}

		public StbDateTimeAdapter(
			ulong absoluteTime,
			int timeZoneOffset
			)
		{
			// timeZoneOffset is in minutes, so an offset of 120 subtracts 7200 seconds to give
			// local time.
			ulong absoluteTimeLocal = absoluteTime - (ulong)(timeZoneOffset*60);
			ulong ticks = absoluteTimeLocal*10000000;
			_dt = new DateTime((long)ticks);
		}

		public string FormatForFlightList(ulong currentTimeAbs, int timeZoneOffset, RoundingMethod rounding)
		{
			// The current time is shifted the same way, so both values are local when they are
			// compared.
			ulong localCurrentTime = currentTimeAbs - (ulong)(timeZoneOffset*60);
			switch (rounding)
			{
				case RoundingMethod.None:
					break;
				case RoundingMethod.NearestMinute:
					if (_dtRoundedToMinutes == null)
						_dtRoundedToMinutes = RoundSecondsToNearestMinute();
					return DateTimeFormatters.FormatDateTime(_dtRoundedToMinutes.Value, localCurrentTime);
			}
			return DateTimeFormatters.FormatDateTime(_dt, localCurrentTime);
		}

		/// <summary>
		/// Get the day of the week
		/// </summary>
		/// <returns>
		/// 0=Sunday,1=Monday,2=Tuesday,3=Wednesday,4=Thursday,5=Friday,6=Saturday
		/// </returns>
		public int GetDayOfWeek(RoundingMethod rounding)
		{
			// Rounding can change the day: 23:59:45 on a Saturday rounds to 00:00 on Sunday.
			switch (rounding)
			{
				case RoundingMethod.None:
					break;
				case RoundingMethod.NearestMinute:
					if (_dtRoundedToMinutes == null)
						_dtRoundedToMinutes = RoundSecondsToNearestMinute();
					return (int)_dtRoundedToMinutes.Value.DayOfWeek;
			}
			return (int)_dt.DayOfWeek;
		}

		/// <summary>
		/// Get Ticks since epoch start (1/1/0001)
		/// </summary>
		public long Ticks { get { return _dt.Ticks; } }

		/// <summary>
		/// Get Absolute Time = seconds since epoch start (1/1/0001)
		/// </summary>
		public long Absolute { get { return _dt.Ticks/10000000L; } }

		public string FormatDate(RoundingMethod rounding)
		{
			switch (rounding)
			{
				case RoundingMethod.None:
					break;
				case RoundingMethod.NearestMinute:
					if (_dtRoundedToMinutes == null)
						_dtRoundedToMinutes = RoundSecondsToNearestMinute();
					return DateTimeFormatters.FormatDate(_dtRoundedToMinutes.Value);
			}

			return DateTimeFormatters.FormatDate(_dt);
		}

		public string FormatHoursAndMinutes(RoundingMethod rounding)
		{
			switch (rounding)
			{
				case RoundingMethod.None:
					break;
				case RoundingMethod.NearestMinute:
					if (_dtRoundedToMinutes == null)
						_dtRoundedToMinutes = RoundSecondsToNearestMinute();
					return DateTimeFormatters.FormatHoursAndMinutes(_dtRoundedToMinutes.Value);
			}

			return DateTimeFormatters.FormatHoursAndMinutes(_dt);
		}

		public string Format(string configuration, RoundingMethod rounding)
		{
			switch (rounding)
			{
				case RoundingMethod.None:
					break;
				case RoundingMethod.NearestMinute:
					if (_dtRoundedToMinutes == null)
						_dtRoundedToMinutes = RoundSecondsToNearestMinute();
					return _dtRoundedToMinutes.Value.ToString(configuration);
			}

			return _dt.ToString(configuration);
		}

		public override string ToString()
		{
			// Shows the unrounded time; the rounded one appears only once it is cached and is
			// empty otherwise.
			return string.Format("{0} {1} (Abs:{2}, DayOfWeek:{3}, (RoundedToMinutes:{4})", 
				_dt.DayOfWeek, _dt.ToString(), Absolute, (int)_dt.DayOfWeek, _dtRoundedToMinutes);
		}

		public StbDateTimeAdapter AddMinutes(int minutes)
		{
			DateTime d = _dt.AddMinutes(minutes);
			// The new instance starts with no rounded cache.
			return new StbDateTimeAdapter(d);
		}

		public StbDateTimeAdapter AddSeconds(int seconds)
		{
			DateTime d = _dt.AddSeconds(seconds);
			return new StbDateTimeAdapter(d);
		}

		/// <summary>
		/// Set time to midnight, i.e. seconds since last midnight time to zero
		/// </summary>
		public void SetToMidnight()
		{
			// Only whole hours, minutes and seconds are removed, so any fraction of a second
			// stays: 14:35:20.5 becomes 00:00:00.5.
			DateTime d = _dt.AddSeconds(-_dt.Second).AddMinutes(-_dt.Minute).AddHours(-_dt.Hour);
			_dt = d;
			_dtRoundedToMinutes = null;
		}

		private DateTime RoundSecondsToNearestMinute()
		{
			// Seconds 30 to 59 round up and 0 to 29 round down: 10:15:45 gives 10:16:00, and
			// 10:15:29 gives 10:15:00.
			if (_dt.Second > 29)
				return _dt.AddSeconds((60 - _dt.Second));
			else
				return _dt.AddSeconds(-_dt.Second);
		}
	}
}
