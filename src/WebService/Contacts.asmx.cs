/*
 * Answers contact lookups by name. The two GetSpecialContactsByName methods turn a data-layer
 * DataTable into rows of an id string and a name, GetContactIdByName resolves a name prefix to one
 * contact id, and IsContactNotCreated checks whether an exact name has no contact yet. Each method
 * traces and rethrows any exception.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.PublicEntities;

using Ixleria.Torlafen.Contacts.Services;
using Search = Ixleria.Torlafen.Contacts.PublicEntities.Search;

namespace WebService
{
	/// <summary>
	/// Summary description for Contacts.
	/// </summary>
	public class Contacts : System.Web.Services.WebService
	{
		public Contacts()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion

		#region WebMethods

		[System.Web.Services.WebMethod()]
		public string[][] GetSpecialContactsByName(string text)
		{
			try
			{
				text=HttpUtility.UrlDecode(text);
				DataTable specialContactsByNameDataTable=Ixleria.Torlafen.Contacts.DataLayer.ContactsDB.GetSpecialContactsByName(text);
				string[][] result=new string[specialContactsByNameDataTable.Rows.Count][];
				for (int i=0; i<specialContactsByNameDataTable.Rows.Count; i++)
				{
					DataRow dataRow=specialContactsByNameDataTable.Rows[i];
					// The id is Id_Contact alone or, when the row has an IdPerson, both joined by
					// a pipe as "<contact>|<person>", so callers split on '|' to tell the two
					// kinds apart.
					string id=Convert.ToString(dataRow["Id_Contact"]);
					if (!dataRow.IsNull("IdPerson"))
						id+="|"+Convert.ToString(dataRow["IdPerson"]);
					result[i]=new string[]{id, Convert.ToString(dataRow["Name"])};
				}
                return result;
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
		public string[][] GetSpecialContactsByNameV2(string text)
		{
			try
			{
				
				text=HttpUtility.UrlDecode(text);

				DataTable specialContactsByNameDataTable=Ixleria.Torlafen.Contacts.DataLayer.ContactsDB.GetSpecialContactsByNameV2(text);
				string[][] result=new string[specialContactsByNameDataTable.Rows.Count][];
				for (int i=0; i<specialContactsByNameDataTable.Rows.Count; i++)
				{
					DataRow DataRow=specialContactsByNameDataTable.Rows[i];
					// V2 returns only id_Contact and Name, with no person id appended.
					result[i]=new string[]{Convert.ToString(DataRow["id_Contact"]), Convert.ToString(DataRow["Name"])};
				}
                return result;
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
		public string GetContactIdByName(string Name)
		{
			try
			{
				Name=Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(Name);

				{
					BasicContactSearchExample basicContactSearchExample = new BasicContactSearchExample();
					// The name is decoded and trimmed, then passed through FilterSearchedText
					// before becoming the search example's Name.
					basicContactSearchExample.Name = SqlFunctions.FilterSearchedText(Name);

					IBasicContact[] foundContacts = Ixleria.Torlafen.Contacts.Services.Contacts.FindContactsByExample(basicContactSearchExample, Search.Type.StartsExactly, null);
					// StartsExactly search: no match gives null, and one or more matches give the
					// first contact's id, so several matches are not reported to the caller.
					if (foundContacts.Length == 0)
						return null;
					else if (foundContacts.Length == 1)
						return foundContacts[0].Id_Contact.ToString();
					else
						//vice nez jedna
						return foundContacts[0].Id_Contact.ToString();
				}
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}

		[System.Web.Services.WebMethod()]
		public bool IsContactNotCreated(string Name)
		{
			try
			{
				// A null name counts as not created without any search; the name is only
				// URL-decoded here, not trimmed as in GetContactIdByName.
				if (Name==null)
					return true;
					
				Name=HttpUtility.UrlDecode(Name);

				BasicContactSearchExample basicContactSearchExample = new BasicContactSearchExample();
				basicContactSearchExample.Name = SqlFunctions.FilterSearchedText(Name);
				IBasicContact[] foundContacts = Ixleria.Torlafen.Contacts.Services.Contacts.FindContactsByExample(basicContactSearchExample, Search.Type.Exact, null);
				// Exact search, so any match at all, one or several, makes the method return
				// false.
				if (foundContacts.Length == 0)
					return true;
				else //vice nez jedna
					return false;
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}
		}
		#endregion
	}
}
