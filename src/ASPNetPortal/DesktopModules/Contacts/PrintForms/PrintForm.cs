namespace ASPNetPortal.DesktopModules.Contacts.PrintForms
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Services;

	/// <summary>
	/// The print pages of PrintSettings (PrintList, PrintRecords, PrintLabel, PrintEnvelope.aspx, one layout each):
	/// the contacts of the print-out printOutId; records show the sections asked for (infoFirm, infoPerson,
	/// persons, centers), labels start at the position asked for (positon).
	/// </summary>
	public class PrintForm : ASPNetPortal.Portal
	{
		protected Repeater Contacts;
		protected Literal LabelsSkipped;

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			PrintOut printOut = PrintOuts.GetPrintOutById(new Guid(Request.QueryString["printOutId"]));
			Contacts.DataSource = printOut == null ? new IBasicContactWithName[0] : PrintOuts.FindContacts(printOut);
			Contacts.DataBind();
			if (LabelsSkipped != null && Dorledex.Core.ConvertFunctions.IsConvertibleToInt16(Request.QueryString["positon"]))
				for (int i = 1; i < Convert.ToInt16(Request.QueryString["positon"]); i++)
					LabelsSkipped.Text += "<div class=\"Label\"></div>";
		}

		/// <summary>Whether the query asks for the section (name=true).</summary>
		protected bool Asked(string name)
		{
			return string.Compare(Request.QueryString[name], true.ToString(), true) == 0;
		}

		/// <summary>The contact's primary address on one line.</summary>
		protected static string AddressOf(object contact)
		{
			IAddress address = ((IBasicContact)contact).Address;
			if (address == null)
				return "";
			return address.Street + ", " + address.ZIPCode + " " + address.City;
		}

		/// <summary>The contact's primary phone and e-mail.</summary>
		protected static string PhoneAndEmailOf(object contact)
		{
			IBasicContact basic = (IBasicContact)contact;
			return System.Web.HttpUtility.HtmlEncode((basic.Phone == null ? "" : basic.Phone.Number) + " " + (basic.Email == null ? "" : basic.Email.Address));
		}

		/// <summary>The firm's persons and centres (records of a firm).</summary>
		protected static string MembersOf(object contact, bool persons, bool centers)
		{
			IHeadQuarters firm = Ixleria.Torlafen.Contacts.Services.Contacts.GetHeadquartersById(((IBasicContact)contact).Id_Contact);
			string text = "";
			if (firm != null && persons)
				foreach (IBasicPerson person in firm.Persons)
					text += System.Web.HttpUtility.HtmlEncode(person.Name) + "<br />";
			if (firm != null && centers)
				foreach (IBasicCenter center in firm.Centers)
					text += System.Web.HttpUtility.HtmlEncode(center.Name) + "<br />";
			return text;
		}
	}
}
