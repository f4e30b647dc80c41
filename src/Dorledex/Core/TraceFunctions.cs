using System;
using System.Web;

namespace Dorledex.Core
{
	/// <summary>
	/// Writes to the trace of the current request (nothing outside a request).
	/// </summary>
	public class TraceFunctions
	{
		public static void WriteToTrace(string category, string message)
		{
			if (HttpContext.Current != null)
				HttpContext.Current.Trace.Write(category, message);
		}

		public static void AddExceptionToTrace(Exception e)
		{
			if (HttpContext.Current != null)
				HttpContext.Current.Trace.Warn(e.GetType().FullName, e.Message, e);
		}
	}
}
