/*
 * Holds one chat message and builds it from a result row with the columns id_Message, MessageText,
 * FromUser, FromUserName, ToUser, ToUserName and CreatedDate.
 */
using System;
using System.Data;
using Ixleria.Torlafen.Activities.Shared;

namespace Chat.Entities
{
	public class Message
	{
		public int IdMessage;
		public string MessageText;
		public int FromUser;
		public NullableInt ToUser = NullableInt.Null;
		public string FromUserName;
		public string ToUserName = string.Empty;
		public DateTime CreatedDate;

		public Message()
		{}

		/// <summary>
		/// Every value goes through ToString and then a parse, so a DBNull in id_Message, FromUser
		/// or CreatedDate throws. Only ToUser and ToUserName may be null, and they keep their
		/// defaults.
		/// </summary>
		public Message(DataRow dr)
		{
			IdMessage = int.Parse(dr["id_Message"].ToString());
			MessageText = dr["MessageText"].ToString();
			FromUser = int.Parse(dr["FromUser"].ToString());
			FromUserName = dr["FromUserName"].ToString();

			if(dr["ToUser"] != DBNull.Value)
				ToUser = int.Parse(dr["ToUser"].ToString());

			if(dr["ToUserName"] != DBNull.Value)
				ToUserName = dr["ToUserName"].ToString();

			CreatedDate = DateTime.Parse(dr["CreatedDate"].ToString());
		}

		public static Message[] GetObjectsFromDataTable(DataRowCollection drc)
		{
			if (drc == null)
				return null;

			Message[] objArr = new Message[drc.Count];

			for (int i = 0; i < drc.Count; i++)
				objArr[i] = new Message(drc[i]);

			return objArr;
		}
	}
}
