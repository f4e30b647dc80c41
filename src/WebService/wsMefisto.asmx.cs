/*
 * Two ASMX SOAP services. Mefisto creates and edits firm contacts in the Contacts service from
 * flat string arguments. Other serves delimited option lists and validation patterns to
 * client-side views. Each create method runs its firm fields through PrepareFirmForCreation,
 * builds an address only when street, ZIP or city is non-empty, and then calls CreateContact.
 * EditFirm loads the existing firm and overwrites only fields that arrive non-empty. Each web
 * method's handler adds any escaping exception to the trace and rethrows it, so the caller
 * receives a SOAP fault.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Reflection;
using System.Web.Services.Protocols;

using Dorledex.Core;
using Dorledex.Data;
using Dorledex.POS;

using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.PublicInterfaces;


using ASPNetPortal.Controls;
using ASPNetPortal.DataAccess;

namespace WebService
{
	/// <summary>
	/// Web service for creating and editing firms, with each firm field passed as a separate string
	/// argument.
	/// </summary>
	[WebService(Namespace="http://www.crm-vendor.example/WebServices/Mefisto")]
	public class Mefisto : System.Web.Services.WebService
	{
		#region private variable

		private System.ComponentModel.IContainer components = null;

		#endregion

		public Mefisto()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();            
		}

		#region private methods

		/// <summary>
		/// Decodes and trims the seven firm fields and builds a NewFirm from them. Name is
		/// mandatory, and every other field is set only when it is non-empty after decoding, so
		/// blank input leaves that property unset. An exception here is traced in this handler and
		/// again in the calling web method's handler.
		/// </summary>
		private INewFirm PrepareFirmForCreation(
			string name, 
			string phone, 
			string fax, 
			string email, 
			string note, 
			string IC, 
			string DIC)
		{
			try
			{
				//remove quotes
				name = StringFunctions.DecodeAndTrimStringDatas(name);
				phone = StringFunctions.DecodeAndTrimStringDatas(phone);
				fax = StringFunctions.DecodeAndTrimStringDatas(fax);
				email = StringFunctions.DecodeAndTrimStringDatas(email);
				note = StringFunctions.DecodeAndTrimStringDatas(note);
				IC = StringFunctions.DecodeAndTrimStringDatas(IC);
				DIC = StringFunctions.DecodeAndTrimStringDatas(DIC);

				NewFirm firmToCreate = new NewFirm();
				//required fields
				if (name == null || name.Length == 0)
				{
					throw new Exception("Contact name is required field!");
				}
				firmToCreate.Name = name;
				//other fields
				if (phone != null && phone.Length > 0)
				{
					firmToCreate.Phone = new NewPhone(phone);
				}
				if (fax != null && fax.Length > 0)
				{
					firmToCreate.Fax = new NewPhone(fax);
				}
				if (email != null && email.Length > 0)
				{
					firmToCreate.Email = new NewEmail(email);
				}
				if (note != null && note.Length > 0)
				{
					firmToCreate.Note = note;
				}
				if (IC != null && IC.Length > 0)
				{
					firmToCreate.ICO = IC;
				}
				if (DIC != null && DIC.Length > 0)
				{
					firmToCreate.DIC = DIC;
				}
				return firmToCreate;
			}
			catch (Exception e)
			{
				TraceFunctions.AddExceptionToTrace(e);
				throw e;
			}
		}

		/// <summary>
		/// Both C# overloads are named CreateFirm, so SOAP needs distinct message names to expose
		/// them. This one creates the firm under the caller-supplied id.
		/// </summary>
		[WebMethod(MessageName = "CreateFirmForMefistoWithID")]
		public System.Guid CreateFirm
			(Guid firmId,
			string name, 
			string phone, 
			string fax, 
			string email, 
			string street,
			string ZIPCode,
			string city,
			string countryCode,
			string note, 
			string IC, 
			string DIC, 
			double profit, 
			char clientType,
			string clientMefistosAlias)
		{
			try
			{
				INewFirm firmToCreate = PrepareFirmForCreation(name, phone, fax, email, note, IC, DIC);
				//address improvements
				bool isAnyAddressArgNeeded = false;
				// One non-empty value among street, ZIP and city is enough to create an address.
				// Unlike the firm fields, these three reach NewAddress as received, without
				// decoding.
				isAnyAddressArgNeeded |= (street != null && street.Length > 0);
				isAnyAddressArgNeeded |= (ZIPCode != null && ZIPCode.Length > 0);
				isAnyAddressArgNeeded |= (city != null && city.Length > 0);
				INewAddress addressToCreate = null;
				if (isAnyAddressArgNeeded)
				{
					// Argument order is ZIP, city, empty string, NullableGuid.Null, empty string,
					// street. For example, if only city is given, ZIP and street go in exactly as
					// received, whether null or empty.
					addressToCreate = new NewAddress(ZIPCode, city, string.Empty, NullableGuid.Null, string.Empty, street);
				}

				// The requested id is passed in wrapped as a NullableGuid, together with the
				// portal connection and the mailing address type.
				Guid newFirmID = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(ASPNetPortal.Connections.Portal, null, firmToCreate, null, addressToCreate,
					Address.Type.Mailing, -1, new NullableGuid(firmId), true);
				// Returning a different id than requested counts as failure, so callers can rely
				// on the firm existing under firmId.
				if (newFirmID != firmId)
				{
					throw new Exception("Error occured. IDs don't match!");
				}
				clientMefistosAlias = StringFunctions.DecodeAndTrimStringDatas(clientMefistosAlias);
				return firmId;
			}
			catch (Exception e)
			{
				TraceFunctions.AddExceptionToTrace(e);
				throw e;
			}
		}

		/// <summary>
		/// Overload without an id: the shorter CreateContact call is used, and whatever id it
		/// returns is handed back to the caller unchanged.
		/// </summary>
		[WebMethod(MessageName = "CreateFirmForMefisto")]
		public System.Guid CreateFirm
			(string name, 
			string phone, 
			string fax, 
			string email, 
			string street,
			string ZIPCode,
			string city,
			string countryCode,
			string note, 
			string IC, 
			string DIC, 
			double profit, 
			char clientType,
			string clientMefistosAlias)
		{
			try
			{
				INewFirm firmToCreate = PrepareFirmForCreation(name, phone, fax, email, note, IC, DIC);
				//address improvements
				bool isAnyAddressArgNeeded = false;
				isAnyAddressArgNeeded |= (street != null && street.Length > 0);
				isAnyAddressArgNeeded |= (ZIPCode != null && ZIPCode.Length > 0);
				isAnyAddressArgNeeded |= (city != null && city.Length > 0);
				INewAddress addressToCreate = null;
				if (isAnyAddressArgNeeded)
				{
					addressToCreate = new NewAddress(ZIPCode, city, string.Empty, NullableGuid.Null, string.Empty, street);
				}

				Guid newFirmID = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(firmToCreate, null, addressToCreate,
					Address.Type.Mailing, -1, true);
				clientMefistosAlias = StringFunctions.DecodeAndTrimStringDatas(clientMefistosAlias);
				return newFirmID;
			}
			catch (Exception e)
			{
				TraceFunctions.AddExceptionToTrace(e);
				throw e;
			}
		}

		/// <summary>
		/// Updates an existing firm. It returns false when the update call itself throws, and it
		/// raises a fault when the lookup, cast or earlier steps fail.
		/// </summary>
		[WebMethod(MessageName = "EditFirmForMefisto")]
		public bool EditFirm
			(Guid firmId,
			string name, 
			string phone, 
			string fax, 
			string email, 
			string street,
			string ZIPCode,
			string city,
			string countryCode,
			string note, 
			string IC, 
			string DIC, 
			double profit, 
			char clientType)
		{
			try
			{
				// The explicit cast throws InvalidCastException if the contact is not an IFirm;
				// that exception reaches the outer handler and is rethrown.
				IFirm firmToEdit = (IFirm) Ixleria.Torlafen.Contacts.Services.Contacts.GetContactById(firmId);
				if (firmToEdit == null)
				{
					throw new Exception("Required contact not found!");
				}
				//remove quotes
				name = StringFunctions.DecodeAndTrimStringDatas(name);
				phone = StringFunctions.DecodeAndTrimStringDatas(phone);
				fax = StringFunctions.DecodeAndTrimStringDatas(fax);
				email = StringFunctions.DecodeAndTrimStringDatas(email);
				street = StringFunctions.DecodeAndTrimStringDatas(street);
				ZIPCode = StringFunctions.DecodeAndTrimStringDatas(ZIPCode);
				city = StringFunctions.DecodeAndTrimStringDatas(city);
				countryCode = StringFunctions.DecodeAndTrimStringDatas(countryCode);
				note = StringFunctions.DecodeAndTrimStringDatas(note);
				IC = StringFunctions.DecodeAndTrimStringDatas(IC);
				DIC = StringFunctions.DecodeAndTrimStringDatas(DIC);

				//fill new values if are not empty
				if (name != null && name.Length > 0)
				{
					firmToEdit.Name = name;
				}
				if (phone != null && phone.Length > 0)
				{
					firmToEdit.Phone = new Phone(phone);
				}
				if (fax != null && fax.Length > 0)
				{
					firmToEdit.Fax = new Phone(fax);
				}
				if (email != null && email.Length > 0)
				{

					firmToEdit.Email = new Email(email);
				}
				if (note != null && note.Length > 0)
				{
					firmToEdit.Note = note;
				}
				if (IC != null && IC.Length > 0)
				{
					firmToEdit.ICO = IC;
				}
				if (DIC != null && DIC.Length > 0)
				{
					firmToEdit.DIC = DIC;
				}
				//address improvements
				bool isAnyAddressArgNeeded = false;
				isAnyAddressArgNeeded |= (ZIPCode != null && ZIPCode.Length > 0);
				isAnyAddressArgNeeded |= (city != null && city.Length > 0);
				isAnyAddressArgNeeded |= (street != null && street.Length > 0);
				IAddress addressToUpdate = null;
				// Whether to create or update depends on ResidencyAddress: with none present a
				// NewAddress is built, otherwise an UpdatedAddress reuses the existing Id_Address.
				if (isAnyAddressArgNeeded)
				{
					if (firmToEdit.ResidencyAddress == null)
					{
						addressToUpdate = new NewAddress(ZIPCode, city, string.Empty, NullableGuid.Null, string.Empty, street);
					}
					else
					{
						addressToUpdate = new UpdatedAddress(firmToEdit.ResidencyAddress.Id_Address, ZIPCode, city, string.Empty, NullableGuid.Null, string.Empty, street);
					}
				}
				// Exceptions from UpdateContact are swallowed without tracing and turned into
				// false. Only failures before this point become SOAP faults.
				try
				{
					Ixleria.Torlafen.Contacts.Services.Contacts.UpdateContact(firmToEdit, null, addressToUpdate,
						Address.Type.Mailing, true);
				}
				catch
				{
					return false;
				}
				return true;
			}
			catch (Exception e)
			{
				TraceFunctions.AddExceptionToTrace(e);
				throw e;
			}
		}

		#endregion


		#region Component Designer generated code

		/// <summary>
		///Required method for Designer support - do not modify
		///the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
		}
	
		#endregion

		///
		/// Clean up any resources being used.
		///
		protected override void Dispose( bool disposing )
		{
			// components stays null in the shown code, so only the base disposal runs unless
			// designer components are added.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

	}
	
	/// <summary>
	/// Web service backing client-side view helpers with list box contents and validation patterns.
	/// </summary>
	public class Other : System.Web.Services.WebService
	{
		#region private variable

		private System.ComponentModel.IContainer components = null;

		#endregion

		public Other()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();            
		}

		#region traditional web service methods

		[WebMethod]
		public string GetLastPageUrl()
		{
			try
			{
				// Answers null on every call.
				return null;
			}
			catch(Exception e)
			{
				TraceFunctions.AddExceptionToTrace(e);
				throw e;
			}
		}
		#endregion

		#region ServerSide ViewManager methods

		[WebMethod]
		public string[] FillListBox(string methodName, string sourceClass)
		{
			try
			{
				// The type name is qualified with the Dorledex assembly, e.g. "Dorledex.Foo"
				// becomes "Dorledex.Foo,Dorledex". Passing true makes an unresolvable name throw
				// instead of returning null.
				Type t = Type.GetType(sourceClass+",Dorledex", true);

				// Only a static method taking no parameters matches, whether it is public or not.
				MethodInfo sourceMethod = t.GetMethod(methodName,
					System.Reflection.BindingFlags.Public | 
					System.Reflection.BindingFlags.NonPublic |
					System.Reflection.BindingFlags.Static,
					null, Type.EmptyTypes, null);
				// The return type must be assignable to IOptionValues[]. Otherwise the call is
				// refused with MissingMethodException, just as for a missing method.
				if (sourceMethod == null ||
					!typeof(Ixleria.Torlafen.Contacts.Business.IOptionValues[]).IsAssignableFrom(sourceMethod.ReturnType))
				{
					throw new MissingMethodException(t.FullName, methodName);
				}

				// The method is static, so the target is null, and it takes no arguments, so the
				// argument array is null too. A null result would make the foreach below throw
				// NullReferenceException.
				Ixleria.Torlafen.Contacts.Business.IOptionValues[] optionValues = 
					(Ixleria.Torlafen.Contacts.Business.IOptionValues[])sourceMethod.Invoke(null, null);

				// The result holds two parallel strings joined by '|': index 0 holds the values
				// and index 1 the texts. For example, values 1 and 2 with texts "A" and "B" give
				// ["1|2", "A|B"], and an empty array gives two empty strings.
				string[] result = new string[2];
				string sValues = "";
				string sTexts = "";
				int i = 0;
				foreach (Ixleria.Torlafen.Contacts.Business.IOptionValues optionValue in optionValues)
				{
					// Setting the first item without a separator keeps a '|' off the front of both
					// strings.
					if (i == 0)
					{
						sValues = optionValue.val.ToString();
						sTexts = optionValue.text;
					}
					else
					{
						sValues = sValues + "|" + optionValue.val.ToString();
						sTexts = sTexts + "|" + optionValue.text;
					}
					i++;
				}
				result[0] = sValues;
				result[1] = sTexts;
				return result;
			}
			catch(Exception e)
			{
				TraceFunctions.AddExceptionToTrace(e);
				throw e;
			}
		}

		[WebMethod]
		public string[] SetValidator(string propName)
		{
			try
			{
				// The property name is lowercased before lookup, so matching ignores the caller's
				// casing. A null propName throws at ToLower.
				ASPNetPortal.Components.Contacts.PublicEntities.RegularExpression  regularExpression =
					ASPNetPortal.Components.Contacts.Services.RegularExpressions.GetRegExpByPropertyName(propName.ToLower());
				// Index 0 is the regex pattern and index 1 its error message. If the lookup yields
				// null, reading RegExp throws, and the handler traces and rethrows it.
				string[] result = new string[2];
				result[0] = regularExpression.RegExp;
				result[1] = regularExpression.ErrorMessage;
				return result;
			}
			catch(Exception e)
			{
				TraceFunctions.AddExceptionToTrace(e);
				throw e;
			}
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		///Required method for Designer support - do not modify
		///the contents of this method with the code editor.
		///</summary>
		private void InitializeComponent()
		{
		}
	
		#endregion

		///
		/// Clean up any resources being used.
		///
		protected override void Dispose( bool disposing )
		{
			// As in Mefisto, components remains null here, so only base disposal applies.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
