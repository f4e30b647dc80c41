using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.SessionState;
using ASPNetPortal;

namespace Core
{
	/// <summary>
	/// Class manages project versions.
	/// </summary>
	public class Versions
	{
		/// <summary>
		/// -1 means not read yet; any other value is returned without querying again.
		/// </summary>
		static int db = -1;

		/// <summary>
		/// Portal database version.
		/// </summary>
		public static int DB
		{
			get
			{
				if( db == -1 ) //If no cache
				{
					// The version is the sum of schema_ver over all sysobjects, so any schema
					// change in any object alters it.
					SqlCommand comm = new SqlCommand( "select SUM(schema_ver) from sysobjects" );
					using( SqlConnection conn = Connections.Portal )
					{
						comm.Connection = conn;
						if( conn.State != ConnectionState.Open ) conn.Open();
						db = (int)comm.ExecuteScalar();
					}
				}
				return db;
			}
		}
	}
}
