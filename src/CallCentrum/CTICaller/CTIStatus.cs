using System;
using System.Collections;

namespace CallCentrum.CTICaller
{
	/// <summary>
	/// Whether the CTI client of a user is running: the client reports it through CTICaller.asmx
	/// (SetCTIisInstalled) when it starts and stops. Kept for the life of the application.
	/// </summary>
	public class CTIStatus
	{
		private static Hashtable enabledUsers = Hashtable.Synchronized(new Hashtable());

		public static void SetEnabled(int userId, bool enabled)
		{
			enabledUsers[userId] = enabled;
		}

		public static bool IsEnabled(int userId)
		{
			object result = enabledUsers[userId];
			return result != null && (bool)result;
		}
	}
}
