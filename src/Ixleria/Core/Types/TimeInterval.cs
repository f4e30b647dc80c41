using System;

namespace Ixleria.Core.Types
{
	/// <summary>
	/// Defines interval between start time and end time
	/// </summary>
	public class TimeInterval
	{
		protected Time startTime; // start time of interval
		protected Time endTime; // end time of interval

		public TimeInterval(Time _startTime, Time _endTime)
		{
			// Copies the inputs so later changes to the callers' Time objects do not affect this
			// interval.
			startTime = new Time(_startTime);
			endTime = new Time(_endTime);
			// Reversed input is normalized, so Starts <= Ends always holds.
			if(endTime < startTime)
				SwapTimes();
		}

		public TimeInterval(TimeInterval timeInterval):this(timeInterval.Starts, timeInterval.Ends){}

		public Time Starts
		{
			get{return startTime;}
		}

		public Time Ends
		{
			get{return endTime;}
		}

		/// <summary>
		/// A zero-length interval at MinTime stands for "no interval", which GetInterSection also
		/// returns.
		/// </summary>
		public static TimeInterval Empty
		{
			get{return new TimeInterval(Time.MinTime, Time.MinTime);}
		}

		public bool IsEmpty
		{
			get{return Starts == Time.MinTime && Ends == Time.MinTime;}
		}
		/// <summary>
		/// Determines whether interval contains specified time.
		/// </summary>
		/// <param name="time">Time to check</param>
		/// <returns>true if this interval contians time</returns>
		public bool Contains(Time time)
		{
			// Both ends are inclusive, so intervals that only touch, such as 8-10 and 10-12,
			// intersect.
			return time >= startTime && time <= endTime;
		}
		/// <summary>
		/// Determines wheter this interval intersects with another.
		/// </summary>
		/// <param name="timeInterval">TimeInterval to check</param>
		/// <returns>true if timeInterval intersects with this interval</returns>
		public bool Intersects(TimeInterval timeInterval)
		{
			if(Contains(timeInterval.Starts) ||
				Contains(timeInterval.Ends) ||
				timeInterval.Contains(Starts) ||
				timeInterval.Contains(Ends))
				return true;
			return false;
		}

		public TimeInterval Combine(TimeInterval timeInterval)
		{
			// Disjoint intervals are not merged; a copy of this interval is returned and the
			// argument is dropped.
			if(!Intersects(timeInterval))
				return new TimeInterval(this);
			Time start = Time.Min(Starts, timeInterval.Starts);
			Time end = Time.Max(Ends, timeInterval.Ends);
			return new TimeInterval(start,end);
		}

		public TimeInterval GetInterSection(TimeInterval timeInterval)
		{
			if(!Intersects(timeInterval))
				return new TimeInterval(Time.MinTime, Time.MinTime);
			// Example: 8-12 with 10-14 gives 10-12; 8-10 with 10-12 gives 10-10.
			Time start = Time.Max(Starts, timeInterval.Starts);
			Time end = Time.Min(Ends, timeInterval.Ends);
			return new TimeInterval(start,end);
		}
		/// <summary>
		/// Swaps period start and end if needed.
		/// </summary>
		private void SwapTimes()
		{
			Time temp = startTime;
			startTime = endTime;
			endTime = temp;
		}

	}
}
