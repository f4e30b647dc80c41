using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;

namespace Core
{
	/// <summary>
	/// Adding methods to manage portal roles.
	/// </summary>
	public class AdminDB
	{
		/// <summary>
		/// One table is kept for the whole process, refilled when a call asks for another portal or
		/// user.
		/// </summary>
		static DataTable cachedRoles = null;
		static int cachedPortalId;
		static int cachedUserID;

		public static DataTable GetAllPortalRoles(int portalId,int userID)
		{
			// Later calls reuse the table only when portalId and userID match the cached ones.
			if (cachedRoles == null || cachedPortalId != portalId || cachedUserID != userID)
			{
				SqlConnection conn = Connections.Portal;
				SqlDataAdapter ada = new SqlDataAdapter();
				SqlCommand cmd = new SqlCommand("GetPortalRoles", conn);
				ada.SelectCommand = cmd;
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
        
				SqlParameter parameterPortalID = new SqlParameter("@PortalID", SqlDbType.Int, 4);
				parameterPortalID.Value = portalId;
				cmd.Parameters.Add(parameterPortalID);

				// Zero or negative userID sends no @UserID, so the procedure gets only @PortalID.
				if( userID >0 )
				{
					SqlParameter parameterUserID = new SqlParameter("@UserID", SqlDbType.Int);
					parameterUserID.Value = userID;
					cmd.Parameters.Add(parameterUserID);
				}

				DataSet ds = new DataSet();
            
				ada.Fill(ds);
				cachedPortalId = portalId;
				cachedUserID = userID;
				cachedRoles = ds.Tables[0];
			}
			return cachedRoles;
		}

		/// <summary>
		/// Same query as GetAllPortalRoles, but always hits the database and never touches the
		/// shared table.
		/// </summary>
		public static DataTable GetAllPortalRolesWithoutCache(int portalId,int userID)
		{
			SqlConnection conn = Connections.Portal;
			SqlDataAdapter ada = new SqlDataAdapter();
			SqlCommand cmd = new SqlCommand("GetPortalRoles", conn);
			ada.SelectCommand = cmd;
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
    				
			SqlParameter parameterPortalID = new SqlParameter("@PortalID", SqlDbType.Int, 4);
			parameterPortalID.Value = portalId;
			cmd.Parameters.Add(parameterPortalID);

			if( userID >0 )
			{
				SqlParameter parameterUserID = new SqlParameter("@UserID", SqlDbType.Int);
				parameterUserID.Value = userID;
				cmd.Parameters.Add(parameterUserID);
			}

			DataSet ds = new DataSet();
    				
			ada.Fill(ds);
			return ds.Tables[0];
		}

		public static DataTable GetAllPortalRoles(int portalId)
		{
			// -1 leaves out @UserID, and the cached table is reused only for the same portal and user.
			return GetAllPortalRoles( portalId, -1 );
		}

		public static DataTable GetAllPortalRolesWithoutCache(int portalId)
		{
			return GetAllPortalRolesWithoutCache( portalId, -1 );
		}
	}
}
