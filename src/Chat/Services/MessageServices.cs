/*
 * A thin service layer over MessageDataLayer that turns fetched rows into Message objects and
 * passes new messages straight through.
 */
using System.Data;
using Chat.DataLayer;
using Chat.Entities;

namespace Chat.Services
{
	public class MessageServices
	{
		public static Message[] GetMessagesForUser(int idUser)
		{
			DataRowCollection drc = MessageDataLayer.GetMessagesForUser(idUser);
			return Message.GetObjectsFromDataTable(drc);
		}

		public static void CreateMessage(Message m)
		{
			MessageDataLayer.CreateMessage(m);
		}
	}
}
