/*
 * A service layer for tracking online users that forwards calls to OnlineUserDataLayer and turns
 * the table of chat users into User objects through User.GetObjectFromDataTable.
 */
using System.Data;
using Chat.DataLayer;
using Talteria.CRM.Core.Entities;

namespace Chat.Services
{
	public class OnlineUserServices
	{
		public static void UpdateUserActivity(int idUser)
		{
			OnlineUserDataLayer.UpdateUserActivity(idUser);
		}

		public static void DeleteUnactiveUsers()
		{
			OnlineUserDataLayer.DeleteUnactiveUsers();
		}

		public static User[] GetUsersInChat()
		{
			DataTable dt = OnlineUserDataLayer.GetUsersInChat();
			return User.GetObjectFromDataTable(dt);
		}
	}
}
