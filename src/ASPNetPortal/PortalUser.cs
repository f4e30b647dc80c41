/*
 * Loads every row of the admin user table into immutable PortalUser objects and returns them
 * sorted by display name through CompareTo. Each row can have its name words reversed and can be
 * given a mail address, taken from InternalEmail or built from the login name and the configured
 * mail domain. The mail address is passed to the constructor as the user's email.
 */
namespace ASPNetPortal
{
	using System;
	using System.Data;
	using System.Collections;
	using Talteria.CRM.Core.DataAccess;
	using Dorledex.Core;
	using Coral.Components;
	using Dorledex.Crypto;
	using Talteria.CRM.Core.Licensing;

	public class PortalUser:IComparable
	{
		/// <summary>
		/// These defaults apply to any field the chosen constructor doesn't set.
		/// </summary>
		private readonly int _userId=-1;
		private readonly string _userName="";
		private readonly string _userLoginName="";
		private readonly string _userPassword="";
		private readonly string _userEmail="";
		private readonly string _internalEmail="";

		public int UserId { get{return _userId;} }
		public string UserName { get{return _userName;} }
		public string UserLoginName { get{return _userLoginName;} }
		public string UserPassword { get{return _userPassword;} }
		public string UserEmail { get{return _userEmail;} }
		public string InternalEmail { get{return _internalEmail;} }

		internal PortalUser(int userId,string userName,string userLoginName,string userPassword)
		{
			_userId=userId;
			_userName=userName;
			_userLoginName=userLoginName;
			_userPassword=userPassword;
		}

		internal PortalUser(int userId,string userName,string userLoginName,string userPassword,string userEmail)
			:this(userId,userName,userLoginName,userPassword)
		{
			_userEmail=userEmail;
		}

		public static PortalUser[] GetPortalUsers(bool withMail)
		{
			return GetPortalUsers(withMail,false);
		}

		public static PortalUser[] GetPortalUsers(bool withMail,bool reverseName)
		{
			AdminDB db=new AdminDB();
			DataTable dt=db.GetUsers();

			ArrayList arrayList=new ArrayList();

			foreach(DataRow row in dt.Rows)
			{
				// int.Parse on the text form means an empty or non-numeric UserID throws
				// FormatException. The Email column serves as the login name.
				int userId=int.Parse(""+row["UserID"]);
				string userName=""+row["Name"];
				string userLogin=""+row["Email"];
				string userPass=""+row["Email"];

				if (reverseName)
				{
					// Splits on single spaces and reverses the word order: "Ann Marie Lee" becomes
					// "Lee Marie Ann". A one-word name is left unchanged.
					string[] names=userName.Split(' ');
					if (names.Length>=2)
					{
						userName="";
						for(int i=names.Length-1;i>=0;i--)
							if (i>0) userName=userName+names[i]+" ";
							else if (i==0)userName+=names[i];
					}
				}

				if (withMail)
				{
					string internalMail=row["InternalEmail"].ToString();
					// An empty InternalEmail is replaced by an address built from the login, which
					// throws when the login is empty.
					if (Functions.IsEmptyString(internalMail))
						internalMail=GetPossiblePortalUserEmail(userLogin);

					PortalUser item=new PortalUser(userId,userName,userLogin,userPass,internalMail);
					arrayList.Add(item);
				}
				else
				{
					PortalUser item=new PortalUser(userId,userName,userLogin,userPass);
					arrayList.Add(item);
				}
			}
			// ArrayList.Sort calls CompareTo, so the users come out ordered by the
			// culture-sensitive comparison of their names.
			arrayList.Sort();
			return (PortalUser[])arrayList.ToArray(typeof(PortalUser));
		}

		public static string GetPossiblePortalUserEmail(PortalUser user)
		{
			return GetPossiblePortalUserEmail(user.UserLoginName);
		}

		public static string GetPossiblePortalUserEmail(string loginName)
		{
			string email="";

			if (loginName!="")
			{
				// Only the part after the first backslash is kept. For example, "CORP\jsmith"
				// becomes "jsmith@" plus MailDomain. A login without a backslash is used whole.
				if (loginName.IndexOf("\\")>-1)
				{
					string[] m=loginName.Split('\\');
					email=m[1]+"@"+ASPNetPortal.Components.AdditionalAppSettings.MailDomain;
				}
				else
					email=loginName+"@"+ASPNetPortal.Components.AdditionalAppSettings.MailDomain;
			}
			else 
				throw new Exception("User email address cannot be proccessed.");
			return email;
		}

		#region IComparable Members

		/// <summary>
		/// Casting means only another PortalUser can be compared. Names are compared with
		/// string.Compare's culture-sensitive rules.
		/// </summary>
		public int CompareTo(object usr)
		{
			return string.Compare(_userName,((PortalUser)usr)._userName);
		}

		#endregion
	}
}
