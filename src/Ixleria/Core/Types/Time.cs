/*
 * Represents a time of day as hour, minute and second, clamping each part into its valid range on
 * construction. Values come from integers, a DateTime, another Time or a database field, where
 * DBNull becomes midnight. Equality, hashing and all four ordering operators turn both times into
 * a DateTime on one fixed date through GetDateTimeForTime, so they agree with one another.
 */
using System;

namespace Ixleria.Core.Types
{
	public class Time
	{
		protected int hour;
		protected int minute;
		protected int second;

		/// <summary>
		/// Out-of-range parts are clamped, not carried into the next unit: (25, -3, 70) becomes
		/// 23:00:59.
		/// </summary>
		public Time(int _hour, int _minute, int _second)
		{
			hour = _hour;
			minute = _minute;
			second = _second;
			Normalize();
		}
		public Time(DateTime date) : this(date.Hour, date.Minute, date.Second) {}

		public Time(Time time) : this(time.Hour, time.Minute, time.Second) {}
		
		/// <summary>
		/// DBNull gives 00:00:00; any other value must be a boxed DateTime or the cast throws, and
		/// its parts are taken through the implicit conversion below.
		/// </summary>
		public Time(object dbValue) 
		{
			if (dbValue == DBNull.Value) 
			{ 
				hour = MinTime.Hour; 
				minute = MinTime.Minute; 
				second = MinTime.Second; 
			} 
			
			
			else 
			{ 
				Time t = (Time)(DateTime)dbValue;
				hour = t.Hour;
				minute = t.Minute;
				second = t.Second;
			}
		}
		public int Hour {get {return hour;}}
		public int Minute {get {return minute;}}
		public int Second {get {return second;}}
		
		/// <summary>
		/// Each read builds a new instance, so test with == or IsMinTime rather than by reference.
		/// </summary>
		public static Time MinTime {get {return new Time(0, 0, 0);}}
		public static bool IsMinTime(Time time)
		{
			if (time.Hour == 0 && time.Minute == 0 && time.Second == 0)
				return true; 
			else
				return false;
		}
		
		public static Time MaxTime {get {return new Time(23, 59, 59);}}
		public static bool IsMaxTime(Time time)
		{
			if (time.Hour == 23 && time.Minute == 59 && time.Second == 59)
				return true;
			else
				return false;
		}
		
		/// <summary>
		/// On a tie t1 is returned.
		/// </summary>
		public static Time Max(Time t1, Time t2)
		{
			if (t1 >= t2)
				return t1;
			else
				return t2;
		}
		
		public static Time Min(Time t1, Time t2)
		{
			if (t1 <= t2)
				return t1;
			else
				return t2;
		}

		public override bool Equals(object time)
		{
			if (time is Time)
			{
				DateTime dt1 = GetDateTimeForTime(this);
				DateTime dt2 = GetDateTimeForTime((Time)time);
				return dt1.Equals(dt2);
			}
			else
				return false;
		}
		
		public override int GetHashCode() {return GetDateTimeForTime(this).GetHashCode();}
		
		public static implicit operator Time(DateTime date) {return new Time(date);}
		/// <summary>
		/// Seconds are dropped: 9:05:30 prints as 09:05.
		/// </summary>
		public override string ToString() {return this.Hour.ToString("00") + ":" + this.Minute.ToString("00");}
		
		public static bool operator == (Time t1, Time t2)
		{
			// Two nulls are equal; a null right operand with a non-null left one gives false
			// through Equals.
			if ((object)t1 == null) return (object)t2 == null;
			return t1.Equals(t2);
		}
		public static bool operator != (Time t1, Time t2){return !(t1 == t2);}
		/// <summary>
		/// Unlike ==, these operators need both operands non-null, since GetDateTimeForTime reads
		/// their properties.
		/// </summary>
		public static bool operator > (Time t1, Time t2){
			DateTime dt1 = GetDateTimeForTime(t1);
			DateTime dt2 = GetDateTimeForTime(t2);
			return dt1 > dt2;
		}
		public static bool operator < (Time t1, Time t2)
		{
			DateTime dt1 = GetDateTimeForTime(t1);
			DateTime dt2 = GetDateTimeForTime(t2);
			return dt1 < dt2;
		}
		public static bool operator >= (Time t1, Time t2)
		{
			DateTime dt1 = GetDateTimeForTime(t1);
			DateTime dt2 = GetDateTimeForTime(t2);
			return dt1>=dt2;
		}
		public static bool operator <= (Time t1, Time t2)
		{
			DateTime dt1 = GetDateTimeForTime(t1);
			DateTime dt2 = GetDateTimeForTime(t2);
			return dt1 <= dt2;
		}
		
		/// <summary>
		/// Uses the date of DateTime.MinValue so only the time of day differs: 09:30:15 maps to
		/// 0001-01-01 09:30:15.
		/// </summary>
		private static DateTime GetDateTimeForTime(Time time)
		{
			DateTime d;
			d = DateTime.MinValue.Date;
			d = d.AddHours(time.Hour);
			d = d.AddMinutes(time.Minute);
			d = d.AddSeconds(time.Second);
			return d;
		}
		
		private void Normalize()
		{
			if (hour > 23) { hour = 23;}
			if (hour < 0) { hour = 0;}
			if (minute > 59) { minute = 59;}
			if (minute < 0) { minute = 0;}
			if (second > 59) { second = 59;}
			if (second < 0) { second = 0;}
		}
	}
}
