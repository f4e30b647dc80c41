/*
 * Works out who the current user is and answers questions about that user for the portal.
 * UserEmail takes the lowercased name from the thread principal, or from the current Windows
 * identity when that name is empty. UserId maps this name to a numeric id through the static
 * UserIds table, and the per-user properties (field values, home page, e-mail template, scheme,
 * task settings, culture) all start from UserId. Friendly names are cached in the static
 * UserFriendlyNames table under lowercased e-mail and reloaded from the database on a miss. Role
 * checks given as EnumRoles are turned into fixed role names and end in IsInRoles, which asks
 * HttpContext.Current.User. Both static tables are shared by all requests in the process.
 */
using System;
using System.Collections; 
using System.Configuration; 
using System.Data; 
using System.Data.SqlClient; 
using System.Data.Common; 
using System.Threading; 
using System.Security.Principal;
using System.Web; 
using ASPNetPortal;
using Talteria.CRM.Core.Entities;
using Talteria.CRM.Core.Services;
using Talteria.CRM.Core.DataLayer;

namespace ASPNetPortal
{

    #region member class PortalSecurity

    public partial class PortalSecurity
    {
		// UserIds
		static System.Collections.Hashtable UserIds = new System.Collections.Hashtable();

		// Friendlyname from HR, used by system
		static System.Collections.Hashtable UserFields = new System.Collections.Hashtable();

		/// <summary>
		/// Refills the shared UserIds table through the data layer and passes back its integer
		/// result; UserId calls this while holding the table's lock.
		/// </summary>
		public static int RefreshUserIds() 
		{
			return Talteria.CRM.Core.DataLayer.Security.RefreshUserIds(UserIds);
		}

		/// <summary>
		/// Every call resolves UserId first, so reading any field can cause a UserIds refresh or a
		/// SQL lookup before the field itself is read.
		/// </summary>
		private static string GetUserField(string Name)
		{
			return Talteria.CRM.Core.DataLayer.Security.GetUserField(UserId, Name);
		}

		#region Attribute Email
		public static string Email
		{
			get
			{
                return GetUserField("Email");
			}
		}
		#endregion 

		#region Attribute UserPersonalNumber
		public static string UserPersonalNumber
		{
			get
			{
                return GetUserField("PersonalNumber")	;
			}
		}
		#endregion 

		#region Attribute UserDepartment
		private static string UserDepartment
		{
			get
			{
                return GetUserField("Department");
			}
		}
		#endregion 

		/// <summary>
        /// Add new user to portal that own user id
		/// </summary>
        public static void AddUser(string UserEmail, bool withSubsystems)
        {
			// Both arguments are passed to the data layer unchanged.
			Talteria.CRM.Core.DataLayer.Security.AddUser(UserEmail, withSubsystems);
        }

		/// <summary>
        /// Add new user to portal that own user id
		/// </summary>
        public static void AddUser(string UserEmail)
        {
            // The short overload always passes false for withSubsystems.
            AddUser(UserEmail, false);
        }

		public static int UserId
		{
			get
			{
				string UserEmail = null;
				// Holding the lock across the refresh keeps a refill and the lookups of other
				// UserId calls from running at the same time.
				lock(UserIds)
				{
					UserEmail = ASPNetPortal.PortalSecurity.UserEmail;

					if (UserIds.Contains(UserEmail))
						return (int)UserIds[UserEmail];

					ASPNetPortal.PortalSecurity.RefreshUserIds();

					if (UserIds.Contains(UserEmail))
						return (int)UserIds[UserEmail];

					// UserEmailFromSQL is built fresh on each access and may be null, so null is
					// checked before the lookup.
					UserEmail = ASPNetPortal.PortalSecurity.UserEmailFromSQL;
					if (UserEmail != null && UserIds.Contains(UserEmail))
						return (int)UserIds[UserEmail];

					return -1;
				}
			}
		}

        /// <summary>
        /// Returns if the current user is in a specific role
        /// </summary>
        /// <param name="role">Specifc role</param>
        /// <returns>Whether is user in the role passed in the parameter</returns>
        public static bool IsInRole(EnumRoles role)
        {
            // Any enum value without a case keeps false. These are CCSupervisors (1014),
            // BOContactPerson (1015) and ActiveUser (1016). Aliases such as Admin or CCOperators
            // have the same value as SystemAdmin or CC_User, so they land on those cases.
            bool result = false;
                
            switch (role)
            {
                case EnumRoles.SystemAdmin             : result = IsInRole("admins"); break;
                case EnumRoles.BusinessDepartment      : result = IsInRole("Obchodní oddělení"); break;

                case EnumRoles.CC_Admin                : result = IsInRole("CC Administrátor"); break;

                case EnumRoles.CC_User                 : result = IsInRole("CC Uživatel"); break;
                case EnumRoles.CC_Temp                 : result = IsInRole("CC Brigádník"); break;

                // single roles for Sales Enablement
                case EnumRoles.SEP_ProjectManager      : result = IsInRole("SEP Vedoucí projektu"); break;
                case EnumRoles.SEP_Businessman         : result = IsInRole("SEP Obchodník"); break;
                case EnumRoles.SEP_Teamleader          : result = IsInRole("SEP Teamleader"); break;

                case EnumRoles.Secretariat             : result = IsInRole("Sekretariát"); break;

                case EnumRoles.BusinessBoss            : result = IsInRole("Obchodní ředitel"); break;
                case EnumRoles.SalesBoss               : result = IsInRole("Vedoucí prodeje"); break;

                case EnumRoles.Representantive          : result = IsInRole("Reprezentant"); break;
                case EnumRoles.CentralWorker            : result = IsInRole("Uživatel centrály"); break;

            }

            return result;
        }

		            /// <summary>
            /// Returns if the current user is in a specific role
            /// </summary>
            /// <param name="role">Specifc role</param>
            /// <returns>Whether is user in the role passed in the parameter</returns>
		    public static bool IsInRole(string role)
		    {
                // The name goes through the list parser, so a name that contains ';' is tested as
                // several roles.
                return IsInRoles(role);
            }

            /// <summary>
            /// Returns if the current user is in any role specified in roles parameter
            /// </summary>
            /// <param name="roles">string of all roles to test in format "role, role, role"</param>
            /// <returns>Whether is user in the any role passed in the parameter</returns>
			public static bool IsInRoles(string roles)
            {
				// With no HTTP context, such as outside a request, every check answers false.
				HttpContext context = HttpContext.Current;
			
				if (context == null)
					return false;
			
				IPrincipal user = context.User;

                // The string is split on ';' only, so "a, b" is tested as the single role name "a,
                // b". A null list skips the loop and ends in false.
                if ( roles != null ) 
                    //To support simple ";" with no roles specified authorization
                    foreach (string role in roles.Split(';'))
					{
                        // Empty pieces are skipped, so ";" alone grants nothing. "all users" in
                        // any letter case matches every user without asking the principal.
                        if ((role != "") && 
                            ((role.ToLower() == "all users") || user.IsInRole(role)))
                        {
                            return true;
                        }
					}
			
                // The warning is written whenever nothing matched, including for a null list.
                HttpContext.Current.Trace.Warn("Security", "No roles for actual user in '" + roles + "'");

				return false;
			}

		#region Functions UserFriendlyName (strings) UserEmail

        /// <summary>
        /// Maps a lowercased e-mail to the Name column, as a string.
        /// </summary>
        private static Hashtable UserFriendlyNames = new Hashtable();

		/// <summary>
		/// Refresh UserFriendlyNames from database
		/// </summary>
		static void RefreshUserFriendlyNames()
		{
            // Only adds e-mails that are not already present and never removes any. A changed name
            // for a cached e-mail is not picked up, and when two rows share an e-mail the first
            // row wins.
            UsersDB uzery = new UsersDB();
			DataTable uzeryTable = uzery.GetAllUsers();

			DataRowCollection rows = uzeryTable.Rows;
			string email;
			string proName;
			lock (UserFriendlyNames)
			{
                foreach (DataRow row in rows)
				{
					email = (string)row["Email"];
					// Concatenating with "" turns a DBNull name into an empty string.
					proName = "" + row["Name"];

					if (!Functions.IsEmptyString(email))
					{
						// Lowercasing makes the keys match the lookups, which lowercase and trim
						// the name they search for.
						email = email.ToLower();
						if (!UserFriendlyNames.Contains(email))
							UserFriendlyNames.Add(email, proName);
					}
				}
			}
		}

		/// <summary>
		/// Empty signature value; the signature itself is computed per call -- used in Properties editor
		/// </summary>
		private static string _Signature = string.Empty;

		/// <summary>
		/// Gets user signature
		/// </summary>
		public static string Signature
		{
			get
			{
				// Starts from _Signature and builds the initials from UserFriendlyName, which is
				// read again on every use. Examples: "Ab Cd" gives "AC", "Admin" gives "AD", "X"
				// gives "X", and the fallback "unknown" gives "UN".
				string signature = _Signature;

				// Default 2 char siganture
				if (UserFriendlyName.Length >= 2)
					if (UserFriendlyName.IndexOf(' ') != -1)
					{
						string[] results = UserFriendlyName.Split(' ');
						foreach (string item in results)
							signature += item.Substring(0, 1).ToUpper();
					}
					else	// use two chars
						signature = UserFriendlyName.Substring(0, 2);
				else
					signature = UserFriendlyName;

				signature = signature.ToUpper();
				return signature;
			}
		}

        public static string UserFriendlyName
		{
			get 
			{	
				// Lowercased and trimmed so it matches the keys written by
				// RefreshUserFriendlyNames.
				string tmpUID = UserEmail;

				// to lower and trim
				tmpUID = tmpUID.ToLower().Trim();
                if (UserFriendlyNames.Contains(tmpUID))
                {
                    return (string)UserFriendlyNames[tmpUID];
                }
                else
                {
                    // A miss causes one database reload, and "unknown" is returned if the name is
                    // still absent.
                    RefreshUserFriendlyNames();

                    if (UserFriendlyNames.Contains(tmpUID)) 
                    {
                        return (string)UserFriendlyNames[tmpUID];
                    }
                    else 
                    {
                        return "unknown";
                    }
                }
			}
		}

		public static string UserEmail
		{
			get
			{
				IPrincipal principal = Thread.CurrentPrincipal;
				// An empty principal name makes the code fall back to the identity of the process
				// or thread.
				string email = principal.Identity.Name.ToLower();
                
				if(email==null || email.Length<=0)
				{
					IIdentity identity = WindowsIdentity.GetCurrent();
					return identity.Name.ToLower();
				}
				else
				{
					return email;
				}
			}
		}
		#endregion

		public static HomePage UserHomePage
		{
			get
			{
				// The home page is looked up by UserId, which may be -1.
				return Talteria.CRM.Core.Services.HomePageServices.GetUserHomePageByUserId(UserId);
			}
		}

        /// <summary>
        /// Get user email template
        /// </summary>
        public static string UserEmailTemplate
        {
            get
            {
				// Each access of these user properties does its own lookup by UserId, and nothing
				// is cached between accesses.
				User user = Talteria.CRM.Core.Services.UserServices.GetUserById(UserId);
				return user.EmailTemplateURL;
            }
        }

		/// <summary>
		/// Get user application scheme
		/// </summary>
		public static int UserApplicationScheme
		{
			get
			{
				User user = Talteria.CRM.Core.Services.UserServices.GetUserById(UserId);
				return user.ApplicationScheme;
			}
		}

		/// <summary>
		/// Get user Task List Settings
		/// </summary>
		public static int TaskListSettings
		{
			get
			{
				User user = Talteria.CRM.Core.Services.UserServices.GetUserById(UserId);
				return user.TaskListSettings;
			}
		}
        
		/// <summary>
		/// Get user language culture info string
		/// </summary>
		public static string UserLanguageCulture 
		{ 
			get 
			{
				User user = Talteria.CRM.Core.Services.UserServices.GetUserById(UserId);
				return user.LanguageCulture;
			}
		}

		/// <summary>
		/// Overwritten on every read of UserEmailFromSQL, so it holds only the last value read.
		/// </summary>
		private static string _UserEmailFromSQL = null;

		public static string UserEmailFromSQL
		{
			get
			{
				_UserEmailFromSQL = Talteria.CRM.Core.DataLayer.SecurityDB.GetUserEmailFromSQL();

				if (_UserEmailFromSQL != null)
				{
					// prefix authentification by DomainName if exists
					string DomainName = System.Configuration.ConfigurationSettings.AppSettings["DomainName"];
					if ((DomainName != null) && (DomainName.Length > 0))
						_UserEmailFromSQL = DomainName + @"\" + _UserEmailFromSQL;

					_UserEmailFromSQL = _UserEmailFromSQL.ToLower();
				}

				return _UserEmailFromSQL;
			}
		}

		public static string GetDefaultFolderRoles(string role)
		{
			HttpContext context = HttpContext.Current;
			String roles = null;
			if (context != null)
				roles = context.Items["GetDefaultFolderRoles"] as string;
			if (roles == null || roles.Length == 0)
			{
				SqlConnection connection = Connections.Portal;
				SqlCommand command = new SqlCommand("GetDefaultFolderRoles", connection);
				command.CommandType = CommandType.StoredProcedure;
				SqlParameter parameter = new SqlParameter("@Name", SqlDbType.NVarChar, 10);
				parameter.Value = role;
				command.Parameters.Add(parameter);
				parameter = new SqlParameter("@Roles", SqlDbType.NVarChar, 256);
				parameter.Direction = ParameterDirection.Output;
				command.Parameters.Add(parameter);
				connection.Open();
				command.ExecuteNonQuery();
				connection.Close();
				// The output parameter is read after the connection is closed. ToString turns a
				// DBNull output into an empty string.
				roles = parameter.Value.ToString();
			}
			
			return roles;
		}


		/// <summary>
		/// Works like UserFriendlyName but for a name given by the caller.
		/// </summary>
		public static string GetUserFriendlyName(string un)
		{
			un = un.ToLower().Trim();
			if (UserFriendlyNames.Contains(un))
			{
				return (string) UserFriendlyNames[un];
			}
			
			RefreshUserFriendlyNames();
			if (UserFriendlyNames.Contains(un))
			{
				return (string) UserFriendlyNames[un];
			}
            
			return "unknown";
		}

		/// <summary>
		/// Scans UserIds for the first key whose value equals id, without refreshing that table. An
		/// id not in the cache gives an empty string rather than "unknown".
		/// </summary>
		public static string GetUserFriendlyNameById(int id)
		{
			string ret = string.Empty;
			string un = string.Empty;

			foreach (object key in UserIds.Keys)
			{
				if ((int) UserIds[key] == id)
				{
					un = key.ToString();
					break;
				}
			}

			if (un != string.Empty)
			{	
				if (UserFriendlyNames.Contains(un))
					ret = UserFriendlyNames[un].ToString();
				else
				{
					RefreshUserFriendlyNames();
					if (UserFriendlyNames.Contains(un))
						ret = UserFriendlyNames[un].ToString();
				}
			}
			
			return ret;
		}

		/// <summary>
		/// Named roles are matched by name in IsInRole. Several names below are aliases that share
		/// a numeric value with one of these roles.
		/// </summary>
		public enum EnumRoles
		{
			// IDs from PBNames
			SystemAdmin = 0,

            BusinessDepartment = 1013,

            CC_Admin = 1001,

            CC_User = 1002,
            CC_Temp = 1003,

            // single roles for Sales Enablement
            SEP_ProjectManager = 1004,
            SEP_Businessman = 1005,
            SEP_Teamleader = 1006,

            Secretariat = 1007,

            BusinessBoss = 1008,

            SalesBoss = 1009,

            Representantive = 1010,
            CentralWorker = 1011,

            // names used by other parts for the roles above
            Admin = SystemAdmin, Admins = SystemAdmin, Administrator = SystemAdmin, Administrators = SystemAdmin,
            CCAdmins = CC_Admin, CallCentrumAdmin = CC_Admin, CCOperators = CC_User,
            SalesRepresentative = Representantive, Representant_PHARMA = Representantive,

            // roles without a name here: IsInRole answers false
            CCSupervisors = 1014, BOContactPerson = 1015,
            // every active user
            ActiveUser = 1016
            
		};
	}
	#endregion 
}
