using System;
using System.Configuration;
using System.Data.SqlClient;

namespace ASPNetPortal {

/// <summary>
/// Database connections of the portal, from the appSetting "ConnectionString".
/// Each get hands out a new, unopened connection; the caller opens, closes and disposes it.
/// </summary>
public class Connections {

	/// <summary>
	/// Connection string of the portal database
	/// </summary>
	public static string ConnectionString 
	{
		get { return ConfigurationSettings.AppSettings["ConnectionString"]; }
	}

	/// <summary>
	/// New connection to the portal database
	/// </summary>
	public static SqlConnection Portal 
	{
		get { return new SqlConnection(ConnectionString); }
	}

	/// <summary>
	/// New connection to the contacts database (the same database as the portal)
	/// </summary>
	public static SqlConnection TorlafenContacts 
	{
		get { return new SqlConnection(ConnectionString); }
	}
}
}
