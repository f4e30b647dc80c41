/*
 * Creates a center contact from flat form fields in one web method. Every string input is decoded
 * and trimmed, optional GUID fields become NullableGuid, an address with no data is dropped,
 * contact channels are attached only when non-empty, and the assembled NewCenter is passed to
 * Contacts.CreateContact. Exceptions from building or saving are traced and rethrown; otherwise
 * the method returns null.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Dorledex.Core;


namespace WebService
{
	/// <summary>
	/// Summary description for Centers.
	/// </summary>
	public class Centers : System.Web.Services.WebService
	{
		public Centers()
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
        public string CreateCenter(string firmName, string idPrimaryHQ, string firmCategory, string firmPhone,
            string firmFax, string firmEmail, string firmWWW, string firmICO, string firmDIC,
            string firmAddressZIP, string firmAddressCity, string firmAddressNote, string firmAddressStreet,
            string firmAddressCountryId, string firmAddressCountry, string note, string managerOfContact)
		{
            // Trim all string datas with removing HTML space.
            firmName = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmName);
            firmCategory = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmCategory);
            firmPhone = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmPhone);
            firmFax = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmFax);
            firmEmail = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmEmail);
            firmWWW = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmWWW);
            firmICO = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmICO);
            firmDIC = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmDIC);
            firmAddressZIP = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmAddressZIP);
            firmAddressCity = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmAddressCity);
            firmAddressNote = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmAddressNote);
            firmAddressStreet = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmAddressStreet);
            firmAddressCountryId = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmAddressCountryId);
            firmAddressCountry = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(firmAddressCountry);
            note = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(note);
            
            // idPrimaryHQ and managerOfContact are decoded the same way, so the GUID and "0"
            // checks below see trimmed values.
            idPrimaryHQ = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(idPrimaryHQ);
            managerOfContact = Dorledex.Core.StringFunctions.DecodeAndTrimStringDatas(managerOfContact);
			

			// Only code inside this try is traced on failure; the decoding above runs outside it.
			try
			{
				INewCenter newCenter=new global::Ixleria.Torlafen.Contacts.PublicEntities.NewCenter();
				// An empty or unparsable idPrimaryHQ becomes NullableGuid.Null rather than an
				// error; the Guid constructor runs only when IsConvertibleToGuid returns true.
				if (ASPNetPortal.Functions.IsConvertibleToGuid(idPrimaryHQ))
					newCenter.Id_PrimaryHQ=new NullableGuid(new Guid(idPrimaryHQ));
				else
					newCenter.Id_PrimaryHQ=NullableGuid.Null;

				NullableGuid nullableFirmAddressCountryId;
				// The country id follows the same rule, while the country name is kept as a
				// separate string in the address.
				if (ASPNetPortal.Functions.IsConvertibleToGuid(firmAddressCountryId))
					nullableFirmAddressCountryId= new NullableGuid(new Guid(firmAddressCountryId));
				else
					nullableFirmAddressCountryId=NullableGuid.Null;
				IAddress contactAddress = new global::Ixleria.Torlafen.Contacts.PublicEntities.NewAddress(firmAddressZIP, firmAddressCity, firmAddressCountry, nullableFirmAddressCountryId, firmAddressNote, firmAddressStreet);

				// When IsAddressEmpty reports no data, CreateContact receives null instead of an
				// empty address.
				if (Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty(contactAddress))
					contactAddress=null;

				//tohle je pro headquartery
				Address.Type addressTypeFirm = Address.Type.PostOffice;
				// Phone, fax, email and web entries are created only for non-empty values; the
				// rest stay unset.
				if (!ASPNetPortal.Functions.IsEmptyString(firmPhone)) newCenter.Phone=new global::Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(firmPhone);

				if (!ASPNetPortal.Functions.IsEmptyString(firmFax)) newCenter.Fax=new global::Ixleria.Torlafen.Contacts.PublicEntities.NewPhone(firmFax);
				if (!ASPNetPortal.Functions.IsEmptyString(firmEmail)) newCenter.Email=new global::Ixleria.Torlafen.Contacts.PublicEntities.NewEmail(firmEmail);
				if (!ASPNetPortal.Functions.IsEmptyString(firmWWW)) newCenter.WWW=new global::Ixleria.Torlafen.Contacts.PublicEntities.NewWWW(firmWWW);
				// Name, category, ICO, DIC and note are copied as decoded, even when empty.
				newCenter.Name=firmName;
				newCenter.Category=firmCategory;
				newCenter.ICO=firmICO;
				newCenter.DIC=firmDIC;
				newCenter.Note=note;
                // If managerOfContact is null!
                if (ASPNetPortal.Functions.IsEmptyString(managerOfContact) || managerOfContact == "0")
                    newCenter.Id_Manager = null;
                else
				    newCenter.Id_Manager = managerOfContact;
				// By this point the manager id is null for an empty or "0" value and the given
				// string otherwise.
				Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(newCenter, contactAddress, null, addressTypeFirm, 0, true);
			}
			catch (Exception ex)
			{
				Dorledex.Core.TraceFunctions.AddExceptionToTrace(ex);
				throw ex;
			}

			// Reached only after a successful create; callers learn of success only from the
			// absence of an exception.
			return null;
		}
		#endregion
	}
}
