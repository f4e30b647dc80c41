using System;
using System.Data;
using Ixleria.Torlafen.Contacts.Support;

namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// A user of the portal, a row of the Users table. UserID -1 marks a user not yet stored.
	/// </summary>
	public class User
	{
		private int _UserID = -1;
		private string _Name;
		private string _Email;
		private string _InternalEmail;
		private NullableDateTime _CreatedDate = NullableDateTime.Null;
		private string _EmailTemplateURL;
		private int _ApplicationScheme;
		private int _TaskListSettings;
		private string _LanguageCulture;

		public int UserID
		{
			get { return _UserID; }
			set { _UserID = value; }
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		// The login name the portal knows the user by.
		public string Email
		{
			get { return _Email; }
			set { _Email = value; }
		}

		// The mail address mails to the user go to.
		public string InternalEmail
		{
			get { return _InternalEmail; }
			set { _InternalEmail = value; }
		}

		// Set by the database when the user is created.
		public NullableDateTime CreatedDate
		{
			get { return _CreatedDate; }
			set { _CreatedDate = value; }
		}

		public string EmailTemplateURL
		{
			get { return _EmailTemplateURL; }
			set { _EmailTemplateURL = value; }
		}

		public int ApplicationScheme
		{
			get { return _ApplicationScheme; }
			set { _ApplicationScheme = value; }
		}

		public int TaskListSettings
		{
			get { return _TaskListSettings; }
			set { _TaskListSettings = value; }
		}

		public string LanguageCulture
		{
			get { return _LanguageCulture; }
			set { _LanguageCulture = value; }
		}

		public User()
		{
		}

		public User(DataRow row)
		{
			_UserID = (int)row["UserID"];
			_Name = row["Name"] as string;
			_Email = row["Email"] as string;
			_InternalEmail = row["InternalEmail"] as string;
			if (row["CreatedDate"] != DBNull.Value)
				_CreatedDate = new NullableDateTime((DateTime)row["CreatedDate"]);
			_EmailTemplateURL = row["EmailTemplateURL"] as string;
			_ApplicationScheme = (int)row["ApplicationScheme"];
			_TaskListSettings = (int)row["TaskListSettings"];
			_LanguageCulture = row["LanguageCulture"] as string;
		}

		public static User[] GetObjectFromDataTable(DataTable table)
		{
			User[] users = new User[table.Rows.Count];

			for (int i = 0; i < users.Length; i++)
				users[i] = new User(table.Rows[i]);

			return users;
		}
	}
}
