  using System;
using System.Data;

using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Core.Entities;

using ASPNetPortal;
using static ASPNetPortal.PortalSecurity;

namespace Talteria.CRM.Core.Services
{
	/// <summary>
	/// Summary description for UserServices.
	/// </summary>
	public class UserServices
	{
        #region Get User
        /// <summary>
        /// Gets the last created user
        /// </summary>
        /// <returns></returns>
        public static User GetLastCreatedUser()
        {
            // Returns null when the data layer finds no user.
            DataRow drUser = UserDataLayer.GetLastCreatedUser();
            
            Talteria.CRM.Core.Entities.User u = null;
            
            if(drUser != null)
                u = new Talteria.CRM.Core.Entities.User(drUser);
            
            return u;
        }

        /// <summary>
        /// Gets All users By Role
        /// </summary>
        /// <returns></returns>
        public static User[] GetUserByRole(EnumRoles role)
        {	
            // Maps every user row for the given role.
            DataTable table = UserDataLayer.GetUsersByRole(role);
            
            return Talteria.CRM.Core.Entities.User.GetObjectFromDataTable(table);
        }
        
        /// <summary>
        /// Gets all Users
        /// </summary>
        /// <returns></returns>
        public static User[] GetAllUsers()
        {	
            DataTable table = UserDataLayer.GetAllUsers();
            
            return Talteria.CRM.Core.Entities.User.GetObjectFromDataTable(table);
        }

        /// <summary>
        /// Gets all active Users
        /// </summary>
        /// <returns></returns>
        public static User[] GetAllActiveUsers()
        {	
            DataTable table = UserDataLayer.GetAllActiveUsers();
            
            return Talteria.CRM.Core.Entities.User.GetObjectFromDataTable(table);
        }

        /// <summary>
        /// Gets the user by its id
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static User GetUserById(int id)
        {
            // Returns null when no row is found for the id.
            DataRow drUser = UserDataLayer.GetUserById(id);
            
            User user = null;
            
            if(drUser != null) 
                user = new User(drUser);
            
            return user;
        }
        #endregion

        #region Update User
        /// <summary>
        /// Add or Update User
        /// </summary>
        /// <param name="u"></param>
        /// <returns>Returns id of the user.</returns>
        public static int UpdateUser(Talteria.CRM.Core.Entities.User u)
        {
            int userId;

            // A UserID of -1 marks a new user: it is created and the new id is returned; any other
            // id updates the existing row and returns that id.
            if(u.UserID == -1)
            {
                userId = UserDataLayer.CreateUser(u);
            }
            else
            {
                UserDataLayer.UpdateUser(u);
                
                userId = u.UserID;
            }
            return userId;
        }
        #endregion

        #region Get LoginName
        /// <summary>
        /// Gets the user whose email address matches the login name.
        /// </summary>
        /// <param name="loginName"></param>
        /// <returns></returns>
        public static User GetUserByLoginName(String loginName)
        {
            // Loads every user and compares e-mail addresses case-insensitively, returning the
            // first match or null; a user with a null Email throws.
            User[] users = GetAllUsers();

            for(int i = 0; i < users.Length; i++)
            {
                if(users[i].Email.ToLower().Equals(loginName.ToLower()))
                {
                    return users[i];
                }
            }
            return null;
        }
        #endregion
    }
}
