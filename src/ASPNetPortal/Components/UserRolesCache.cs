using System;
using System.Security.Principal;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Coral;
using Coral.Components;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// A simple caching class for storing a user's roles for 'X' amount
	/// of time i the application's memory.  This reduces the amount of
	/// times a user's roles are contacted from the database of forum roles
	/// and the database of portal roles.
	/// </summary>
	public class UserRolesCache
	{
		/// <summary>
		/// Hashtable to keep track of user roles
		/// </summary>
		static Hashtable userNamesRoles = new Hashtable();

		/// <summary>
		/// Hashtable for keeping track of expiration times
		/// </summary>
		static Hashtable userNamesExpiration = new Hashtable();

		/// <summary>
		/// Public constructor with no state; all members are static and shared by every request.
		/// </summary>
		public UserRolesCache(){}

		/// <summary>
		/// If you upload a new role to the database, you need to call this
		/// function to flush the cache to keep permissions current
		/// </summary>
		public static void ClearCache()
		{
			userNamesRoles = new Hashtable();
			userNamesExpiration = new Hashtable();
		}

			public static string[] GetRoles(IPrincipal User)
			{
				// The lock covers lookup, expiry removal and the two Add calls, so two requests
				// for the same user cannot both add an entry; Hashtable.Add throws on a duplicate
				// key.
				lock(userNamesRoles)
				{
					// Cache
					string logname = User.Identity.Name;
					if (userNamesRoles.ContainsKey(logname)) 
					{
						DateTime expiration = (DateTime) userNamesExpiration[logname];

						if ( expiration > DateTime.Now ) //not expired
							return ((string) userNamesRoles[logname]).Split('|');
						else 
						{ //remove from cache
							// Removing both entries is what lets the Add calls below succeed for a
							// refreshed user.
							userNamesRoles.Remove(logname);
							userNamesExpiration.Remove(logname);
						}
					}

					//check roles - if not return
					UsersDB users = new UsersDB();

					// The identity name is passed as the email parameter of UsersDB.GetRoles.
					string [] roles = users.GetRoles(logname);

						// Each role is followed by "|", so roles "A" and "B" become "A|B|", and
						// the Split below returns "A", "B" and a final empty entry.
						string sroles = "";
						foreach(string r in roles) 
						{
							sroles+=r;
							sroles+="|";
						}
		
						DataTable dt = Core.AdminDB.GetAllPortalRoles(0);
		
						foreach(DataRow dr in dt.Rows) 
						{
							string roleName = "" + dr["RoleName"].ToString();

								if (User.IsInRole(Core.PortalSecurity.PatchAdminsRole(roleName))) 
								{
									sroles+=roleName;
									sroles+="|";
								}
						}

						// Only empty when neither source gave a role; the result is then the
						// single entry "All Users".
						if(sroles==null || sroles==string.Empty )
							sroles="All Users";

						// Seconds. The default applies when the setting is missing or not an
						// integer.
						int CacheTimeout = 1200; //20 mins
						try 
						{
							CacheTimeout = Int32.Parse(Core.ExtendedConfigurationSettings.AppSettings["ExpirationOfPortalRoles"]);
						}
						catch 
						{
						}

						//store in the cache
						userNamesRoles.Add(logname, sroles);
						userNamesExpiration.Add(logname, DateTime.Now.AddSeconds(CacheTimeout) );
		
						return sroles.Split('|');

					}
	
				}
			}
	}
