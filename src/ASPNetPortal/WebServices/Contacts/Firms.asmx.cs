/*
 * Exposes contact-directory operations for firms and headquarters as ASP.NET web methods: name and
 * category searches, edits of an existing firm, and several ways to create a new firm. Incoming
 * strings arrive URL-encoded, so each method decodes and trims its text before building search
 * examples or contact entities. It then hands them to the contacts service for finding, loading,
 * updating or creating. Every public method traces any exception that reaches its outer catch
 * before rethrowing it. The edit and create methods that return a string instead catch failures
 * from the service step and return the exception message, with null meaning success.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Text;

using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;
using Search = Ixleria.Torlafen.Contacts.PublicEntities.Search;

using Dorledex.Core;

namespace ASPNetPortal.WebServices.Contacts
{
	/// <summary>
	/// Holds no per-request state of its own beyond the designer container, so each web method
	/// works only from its parameters and the contacts service.
	/// </summary>
	public class Firms : System.Web.Services.WebService
	{

		/// <summary>
		/// Returns one two-element row per matching firm, holding the firm's contact id as a string
		/// and its name, for use as lookup or autocomplete data.
		/// </summary>
		[WebMethod]
		public string [][] GetFirmsByName( string text )
		{
			try
			{
				// Callers send the search text URL-encoded; decoding first means the pattern
				// matches the real characters (for example "Ab%20Co" searches for "Ab Co").
				text = HttpUtility.UrlDecode( text );

				IBasicFirmSearchExample example = new BasicFirmSearchExample();
				// Wrapping the text in '%' makes the LIKE search a substring match: "Ab Co"
				// becomes "%Ab Co%" and finds any firm whose name contains it.
				example.Name = "%" + text + "%";

				IBasicContactWithName [] retval = Ixleria.Torlafen.Contacts.Services.Contacts.FindFirmsByExample( example, Search.Type.LIKE, null );
				
				string [][] retvalToCall = new string [retval.Length][];

				for ( int i = 0; i < retval.Length; i++ )
				{
					// Row layout is fixed as [id, name]; clients read the columns by position, so
					// the order must not change.
					retvalToCall[i] = new string[]{ retval[i].Id_Contact.ToString(), retval[i].Name };
				}

				return retvalToCall;
			}
			catch ( Exception e )
			{
				// The exception is recorded in the trace before it leaves the web method, so the
				// server-side log keeps it even though the caller also receives it.
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}
		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Designer-style constructor; InitializeComponent is empty, so construction sets nothing
		/// up.
		/// </summary>
		public Firms()
		{
			InitializeComponent();
		}
		
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer container only on explicit disposal and only if one was
			// created, then lets the base web service release its own resources.
			if( disposing && components != null )
				components.Dispose();
			base.Dispose(disposing);		
		}
		
		#endregion
		/// <summary>
		/// Find headquarters identified by category filter in their category
		/// </summary>
		/// <param name="text">text filter to find fits for</param>
		/// <returns>sequence of couples headquarters id, headquarters category</returns>
		[WebMethod]
		public string [][] GetHQsByCategory( string text )
		{
			try
			{
				// Null or empty input is normalised to an empty string so decoding never receives
				// null; an empty filter then becomes "%%", which matches every category.
				if ( Functions.IsEmptyString(text) )
					text = String.Empty;
				
				text = StringFunctions.DecodeAndTrimStringDatas( text );
			
				BasicHQSearchExample example = new BasicHQSearchExample();
				SearchInfo searchInfo = new SearchInfo();

				// Example: a filter "shop" becomes "%shop%", matching any headquarters whose
				// category contains "shop".
				example.Category = '%' + text + '%';
				// Unlike the firm-name search, a fresh SearchInfo is passed here rather than null.
				IBasicHeadQuarters[] retval = Ixleria.Torlafen.Contacts.Services.Contacts.FindHQsByExample( example, Search.Type.LIKE, searchInfo );

				// A null or empty service result falls through to the zero-length array below, so
				// callers always get an array back on success.
				if ( retval != null && retval.Length > 0 )
				{
					string [][] retvalToCall = new string [retval.Length][];
					for ( int i = 0; i < retval.Length; i++ )
					{
						// Each row is [headquarters contact id, category], in that order.
						retvalToCall[i] = new String[]{ retval[i].Id_Contact.ToString(), retval[i].Category };
					}

					return retvalToCall;
				}
				
				// Empty jagged array signals "no matches" rather than null.
				return new String[0][];
			}
			catch ( Exception e )
			{
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}

		/// <summary>
		/// Updates an existing firm from form fields and returns null on success or the failure
		/// message as a string; only decoding failures escape as exceptions.
		/// </summary>
		[WebMethod]
		public string EditFirm( string idContact, string firmName, string firmCategory,string firmDIC, string firmICO, 
								string firmEmail, string firmFax, string firmPhone, string firmWWW, string note,
			                    string firmAddressCountryId, string firmAddressCountry, string firmAddressZIP, string firmAddressCity, string firmAddressNote, string firmAddressStreet,
								bool sameAddress, string homeAddressCountryId, string homeAddressCountry, string homeAddressZIP, string homeAddressCity, string homeAddressNote, string homeAddressStreet,
								string manager, string idPrimaryHQ )
		{
			try
			{
				// All text fields are decoded and trimmed up front; idContact is not, so it must
				// arrive as a plain GUID string.
				firmName = StringFunctions.DecodeAndTrimStringDatas( firmName );
				firmCategory = StringFunctions.DecodeAndTrimStringDatas( firmCategory );
				firmDIC = StringFunctions.DecodeAndTrimStringDatas( firmDIC );
				firmICO = StringFunctions.DecodeAndTrimStringDatas( firmICO );
				firmEmail = StringFunctions.DecodeAndTrimStringDatas( firmEmail );
				firmFax = StringFunctions.DecodeAndTrimStringDatas( firmFax );
				firmPhone = StringFunctions.DecodeAndTrimStringDatas( firmPhone );
				firmWWW = StringFunctions.DecodeAndTrimStringDatas( firmWWW );
				note = StringFunctions.DecodeAndTrimStringDatas( note );

				firmAddressCountryId = StringFunctions.DecodeAndTrimStringDatas( firmAddressCountryId );
				firmAddressCountry = StringFunctions.DecodeAndTrimStringDatas( firmAddressCountry );
				firmAddressZIP = StringFunctions.DecodeAndTrimStringDatas( firmAddressZIP );
				firmAddressCity = StringFunctions.DecodeAndTrimStringDatas( firmAddressCity );
				firmAddressNote = StringFunctions.DecodeAndTrimStringDatas( firmAddressNote );
				firmAddressStreet = StringFunctions.DecodeAndTrimStringDatas( firmAddressStreet );

				homeAddressCountryId = StringFunctions.DecodeAndTrimStringDatas( homeAddressCountryId );
				homeAddressCountry = StringFunctions.DecodeAndTrimStringDatas( homeAddressCountry );
				homeAddressZIP = StringFunctions.DecodeAndTrimStringDatas( homeAddressZIP );
				homeAddressCity = StringFunctions.DecodeAndTrimStringDatas( homeAddressCity );
				homeAddressNote = StringFunctions.DecodeAndTrimStringDatas( homeAddressNote );
				homeAddressStreet = StringFunctions.DecodeAndTrimStringDatas( homeAddressStreet );
				manager = StringFunctions.DecodeAndTrimStringDatas( manager );
				idPrimaryHQ = StringFunctions.DecodeAndTrimStringDatas( idPrimaryHQ );

				// Everything from here on is wrapped so that any failure, including the two
				// explicit checks, is turned into the returned message instead of a fault.
				try
				{
					// The id is validated before the lookup so a malformed value yields a readable
					// message rather than a Guid format exception.
					if ( !ConvertFunctions.IsConvertibleToGuid( idContact ) )
						throw new Exception( "Identifikátor editovaného kontaktu není platný!!!" );

					// The loaded contact is cast to a firm; a contact that is not a firm fails the
					// cast and its message is returned.
					IFirm firm = (IFirm) Ixleria.Torlafen.Contacts.Services.Contacts.GetContactById( new Guid(idContact) );
					
					if ( firm == null )
						throw new Exception( "Editovaný kontakt neexistuje!!!" );

					// Email, web page, fax and phone follow the same three-way rule: absent and
					// now filled creates a new entry, present and filled edits it in place, and
					// present but now blank removes it by setting null.
					if ( firm.Email == null )
					{
						if ( !StringFunctions.IsEmptyString(firmEmail) )
							firm.Email = new NewEmail( firmEmail );
					}
					else
					{
						if ( !StringFunctions.IsEmptyString(firmEmail) )
							firm.Email.Address = firmEmail;
						else
							firm.Email = null;
					}

					if ( firm.WWW == null )
					{
						if ( !StringFunctions.IsEmptyString(firmWWW) )
							firm.WWW = new NewWWW( firmWWW );
					}
					else
					{
						if ( !StringFunctions.IsEmptyString(firmWWW) )
							firm.WWW.Url = firmWWW;
						else
							firm.WWW = null;
					}

					if ( firm.Fax == null )
					{
						if ( !StringFunctions.IsEmptyString(firmFax) )
							firm.Fax = new NewPhone( firmFax );
					}
					else
					{
						if ( !StringFunctions.IsEmptyString(firmFax) )
							firm.Fax.Number = firmFax;
						else
							firm.Fax = null;
					}

					if ( firm.Phone == null )
					{
						if ( !StringFunctions.IsEmptyString(firmPhone) )
							firm.Phone = new NewPhone(firmPhone);
					}
					else
					{
						if ( !StringFunctions.IsEmptyString(firmPhone) )
							firm.Phone.Number = firmPhone;
						else
							firm.Phone = null;
					}

					// These plain fields are overwritten unconditionally, so a blank input clears
					// the stored value. The manager id is stored as given, without the "0" mapping
					// used when creating.
					firm.Name = firmName;
					firm.Category = firmCategory;
					firm.DIC = firmDIC;
					firm.ICO = firmICO;
					firm.Note = note;
					firm.Id_Manager = manager;

					// A value that is not a GUID, including an empty one, unlinks the primary
					// headquarters by storing the null GUID.
					if ( ConvertFunctions.IsConvertibleToGuid( idPrimaryHQ ) )
						firm.Id_PrimaryHQ = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(idPrimaryHQ));
					else
						firm.Id_PrimaryHQ = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;

					Ixleria.Torlafen.Contacts.Support.NullableGuid firmZIPCountryId;
					// When the country id is not a GUID, the free-text country is also blanked, so
					// the address never keeps a country name without an id.
					if ( Functions.IsConvertibleToGuid( firmAddressCountryId ) )
						firmZIPCountryId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(firmAddressCountryId));
					else
					{
						firmZIPCountryId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
						firmAddressCountry = String.Empty;
					}

					Ixleria.Torlafen.Contacts.Support.NullableGuid homeZIPCountryId;
					if ( Functions.IsConvertibleToGuid( homeAddressCountryId ) )
						homeZIPCountryId = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(homeAddressCountryId));
					else
					{
						homeZIPCountryId = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
						homeAddressCountry = String.Empty;
					}

					IAddress firmAddress = null;
					IAddress homeAddress = null;
					// A firm with no office address gets a new one; otherwise the existing record
					// is updated under its current id. Either way, an address that is entirely
					// empty becomes null and is passed on as "no office address".
					if ( firm.OfficeAddress == null )
					{
						firmAddress = new NewAddress( firmAddressZIP, firmAddressCity, firmAddressCountry, firmZIPCountryId, firmAddressNote, firmAddressStreet );
						if ( Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty( firmAddress ) )
							firmAddress = null;
					}
					else
					{
						firmAddress = new UpdatedAddress( (Guid)firm.Id_OfficeAddress, firmAddressZIP, firmAddressCity, firmAddressCountry, firmZIPCountryId, firmAddressNote, firmAddressStreet );
						if ( Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty( firmAddress ) )
							firmAddress = null;
					}

					// Nested ifs without braces: the first else belongs to the inner id check and
					// the second to sameAddress. When sameAddress is true, the residency address
					// copies the firm address fields.
					if ( sameAddress )
						if ( firm.Id_ResidencyAddress == null )
						{
							homeAddress = new NewAddress( firmAddressZIP, firmAddressCity, firmAddressCountry, firmZIPCountryId, firmAddressNote, firmAddressStreet );
							if ( Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty( homeAddress ) )
								homeAddress = null;
						}
						else
						{
							homeAddress = new UpdatedAddress( (Guid)firm.Id_ResidencyAddress, firmAddressZIP, firmAddressCity, firmAddressCountry, firmZIPCountryId, firmAddressNote, firmAddressStreet );
							if ( Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty( homeAddress ) )
								homeAddress = null;
						}
					else
						if ( firm.Id_ResidencyAddress == null )
					{
						// Separate home fields are used only when sameAddress is false; an
						// existing residency record is updated and an absent one is created.
						homeAddress = new NewAddress( homeAddressZIP, homeAddressCity, homeAddressCountry, homeZIPCountryId, homeAddressNote, homeAddressStreet );
					if ( Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty( homeAddress ) )
						homeAddress = null;
					}
					else
					{
						homeAddress = new UpdatedAddress( (Guid)firm.Id_ResidencyAddress, homeAddressZIP, homeAddressCity, homeAddressCountry, homeZIPCountryId, homeAddressNote, homeAddressStreet );
					if ( Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty( homeAddress ) )
						homeAddress = null;
					}

					// The type stays BOTH unless only a residency address survived; for example,
					// an empty office and a filled home address give RESIDENCY, and two empty ones
					// still give BOTH.
					Address.Type addressType = Address.Type.BOTH;
					if ( firmAddress == null && homeAddress != null )
						addressType = Address.Type.RESIDENCY;

					// The firm entity changes and both address objects go to the service together
					// in one call, so nothing is persisted before this point.
					Ixleria.Torlafen.Contacts.Services.Contacts.UpdateContact( firm, firmAddress, homeAddress, addressType, true );
				}
				catch ( Exception exception )
				{
					// The caller sees only the message text; the inner catch does not trace these
					// failures.
					return exception.Message;
				}
				return null;
			}
			catch ( Exception e )
			{
				// Reached only when something outside the inner block fails, such as decoding;
				// this path traces and rethrows.
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}
		/// <summary>
		/// Edit firm
		/// </summary>
		/// <param name="firmId">identifier</param>
		/// <param name="name">name</param>
		/// <param name="phone">phone</param>
		/// <param name="fax">fax</param>
		/// <param name="email">email</param>
		/// <param name="street">street</param>
		/// <param name="ZIPCode">zip code</param>
		/// <param name="city">city</param>
		/// <param name="countryCode">country code</param>
		/// <param name="note">note</param>
		/// <param name="IC">I.C.</param>
		/// <param name="DIC">D.I.C.</param>
		/// <param name="profit">profit</param>
		/// <param name="clientType">clientType</param>
		/// <returns>success</returns>
		/// <remarks>
		/// No country code verification is performed
		/// user zip=null and/or city=null => no address is set
		/// the web method may raise exception
		///</remarks>
		[WebMethod(MessageName = "EditFirm2")]
		public bool EditFirm(Guid firmId, string name, string phone, string fax, string email, string street, string ZIPCode, string city, string countryCode
			, string note, string IC, string DIC, double profit, char clientType)
		{
			// This overload is partial: any field that arrives empty leaves the stored value
			// unchanged, so it can set or replace values but never clear them. It returns false if
			// the update call fails.
			try
			{
				// The firm is loaded before decoding, and a missing contact throws, which the
				// outer catch traces and rethrows rather than reporting false.
				IFirm firm = (IFirm) Ixleria.Torlafen.Contacts.Services.Contacts.GetContactById(firmId);
				if ( firm == null )
					throw new Exception( "Required contact not found!" );

				// The private helper turns null into an empty string, so the null tests below only
				// guard the length check.
				name		= DecodeAndTrimStringDatas( name );
				phone		= DecodeAndTrimStringDatas( phone );
				fax			= DecodeAndTrimStringDatas( fax );
				email		= DecodeAndTrimStringDatas( email );
				street		= DecodeAndTrimStringDatas( street );
				ZIPCode		= DecodeAndTrimStringDatas( ZIPCode );
				city		= DecodeAndTrimStringDatas( city );
				countryCode = DecodeAndTrimStringDatas( countryCode );
				note		= DecodeAndTrimStringDatas( note );
				IC			= DecodeAndTrimStringDatas( IC );
				DIC			= DecodeAndTrimStringDatas( DIC );

				if ( name != null && name.Length > 0 )
					firm.Name	= name;
				if ( phone != null && phone.Length > 0 )
					firm.Phone	= new Phone( phone );
				if ( fax != null && fax.Length > 0 )
					firm.Fax	= new Phone( fax );
				if ( email != null && email.Length > 0 )
					firm.Email	= new Email( email );
				if ( note != null && note.Length > 0 )
					firm.Note	= note;
				if ( IC != null && IC.Length > 0 )
					firm.ICO	= IC;
				if ( DIC != null && DIC.Length > 0 )
					firm.DIC	= DIC;

				// Any one of ZIP, city or street is enough to count as an address; for example,
				// only a city of "Brno" still sends an address with an empty ZIP and street.
				bool addressPresent = false;
				addressPresent |= ZIPCode != null && ZIPCode.Length > 0;
				addressPresent |= city != null && city.Length > 0;
				addressPresent |= street != null && street.Length > 0;

				// The existing residency record is updated by its id if there is one; otherwise a
				// new one is created. Country text, country id and note are always sent empty.
				IAddress residencyAddress = null;
				if ( addressPresent )
					if ( firm.ResidencyAddress == null )
						residencyAddress = new NewAddress( ZIPCode, city, string.Empty, Ixleria.Torlafen.Contacts.Support.NullableGuid.Null, string.Empty, street );
					else
						residencyAddress = new UpdatedAddress( firm.ResidencyAddress.Id_Address, ZIPCode, city, string.Empty, Ixleria.Torlafen.Contacts.Support.NullableGuid.Null, string.Empty, street ); 

				try
				{
					// Only the residency slot is filled; the office address argument is null.
					Ixleria.Torlafen.Contacts.Services.Contacts.UpdateContact( firm, null, residencyAddress, Address.Type.OFFICE, true );
				}
				catch
				{
					// Any service failure is reported as false without tracing; only errors before
					// this point are traced and rethrown.
					return false;
				}
				return true;
			}
			catch ( Exception e )
			{
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}
		/// <summary>
		/// create firm - pepared for creation from web method
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="phone">phone</param>
		/// <param name="fax">fax</param>
		/// <param name="email">email</param>
		/// <param name="note">note</param>
		/// <param name="IC">I.C.</param>
		/// <param name="DIC">D.I.C.</param>
		/// <returns>result</returns>
		/// <remarks>
		/// validity check is performed
		///</remarks>
		private INewFirm PrepareFirmForCreation(string name, string phone, string fax, string email, 
			                                     string note, string IC, string DIC)
		{
			// Builds an unsaved firm entity from the basic fields shared by the web-method create
			// overloads, leaving optional fields unset when their input is blank.
			try
			{
				name    = DecodeAndTrimStringDatas( name );
				phone   = DecodeAndTrimStringDatas( phone );
				fax     = DecodeAndTrimStringDatas( fax );
				email   = DecodeAndTrimStringDatas( email );
				note    = DecodeAndTrimStringDatas( note );
				IC      = DecodeAndTrimStringDatas( IC );
				DIC     = DecodeAndTrimStringDatas( DIC );

				NewFirm retval = new NewFirm();

				// Name is the one required field; a blank or whitespace-only name (empty after
				// trimming) throws here, and the exception is traced here and again by the calling
				// web method.
				if ( name == null || name.Length == 0 )
					throw new Exception( "Contact name is required field!" );

				retval.Name = name;
				// Optional values are assigned only when non-empty, so the new entity keeps nulls
				// rather than empty strings for missing data.
				if ( phone != null && phone.Length > 0 )
					retval.Phone = new NewPhone(phone);
				if ( fax != null && fax.Length > 0 )
					retval.Fax = new NewPhone(fax);
				if ( email != null && email.Length > 0 )
					retval.Email = new NewEmail(email);
				if ( note != null && note.Length > 0 )
					retval.Note = note;
				if ( IC != null && IC.Length > 0 )
					retval.ICO = IC;
				if ( DIC != null && DIC.Length > 0 )
					retval.DIC = DIC;

				return retval;
			}
			catch ( Exception e )
			{
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}
		/// <summary>
		/// Normalises raw request text: null becomes an empty string, otherwise the value is
		/// URL-decoded as UTF-8 and trimmed.
		/// </summary>
		private string DecodeAndTrimStringDatas( string s )
		{
			try
			{
				if ( s == null )
					return string.Empty;

				// Decoding happens before trimming; for example " a%2Bb+c " decodes to " a+b c "
				// ('+' becomes a space, %2B becomes '+') and trims to "a+b c".
				return HttpUtility.UrlDecode( s, Encoding.UTF8 ).Trim();
			}
			catch ( Exception e )
			{
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}
		/// <summary>
		/// create firm
		/// </summary>
		/// <param name="firmId">firm id</param>
		/// <param name="name">name</param>
		/// <param name="phone">phone</param>
		/// <param name="fax">fax number</param>
		/// <param name="email">address</param>
		/// <param name="street">street</param>
		/// <param name="ZIPCode">zip code</param>
		/// <param name="city">city</param>
		/// <param name="countryCode">country code</param>
		/// <param name="note">note</param>
		/// <param name="IC">I.C.</param>
		/// <param name="DIC">D.I.C.</param>
		/// <param name="profit">profit</param>
		/// <param name="clientType">client type</param>
		/// <remarks>
		/// The method may raise exception
		///</remarks>
		[WebMethod(MessageName = "CreateFirmWithID")]
		public Guid CreateFirm(
			string firmId, string name, string phone, string fax, string email, string street, string ZIPCode,
			string city, string countryCode, string note, string IC, string DIC,
			double profit, char clientType, string clientMefistosAlias)
		{
			// Creates a firm under an identifier chosen by the caller and returns that identifier,
			// throwing if the service stores the contact under any other id.
			try
			{
				Guid retFirmID = Guid.Empty;

				try
				{
					// Any parse failure, including a null id, is rewrapped as an ArgumentException
					// naming firmId, with the original exception kept as the inner exception.
					retFirmID = new Guid(firmId);
				}
				catch ( Exception e )
				{
					throw new ArgumentException( "Invalid argument" , "firmId", e);
				}

				// The firm id is checked first, so a bad id is reported even when the name is also
				// missing.
				INewFirm newFirm = PrepareFirmForCreation(
					name, phone, fax, email, note, IC, DIC );

				// Address presence is tested on the raw, undecoded street, ZIP and city values,
				// and these are passed to the address undecoded as well.
				bool addressPresent = false;
				addressPresent |= street != null && street.Length > 0;
				addressPresent |= ZIPCode != null && ZIPCode.Length > 0;
				addressPresent |= city != null && city.Length > 0;

				INewAddress residencyAddress = null;
				if ( addressPresent )
					residencyAddress = new NewAddress( ZIPCode, city, string.Empty, Ixleria.Torlafen.Contacts.Support.NullableGuid.Null, string.Empty, street ); 

				// This overload passes the portal connection and the caller's id to the service;
				// the address is sent in the residency slot with the OFFICE type.
				Guid id = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(
					Connections.Portal, null, newFirm, null, residencyAddress,
					Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.OFFICE,
					-1, new Ixleria.Torlafen.Contacts.Support.NullableGuid(firmId), true );

				// Guards against the service assigning a different id than requested; the mismatch
				// throws after the service call has returned.
				if ( id != retFirmID )
					throw new Exception( "Error occured. IDs don't match!" );

				clientMefistosAlias = DecodeAndTrimStringDatas(clientMefistosAlias);
				
				return retFirmID;
			}
			catch ( Exception e )
			{
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}
		/// <summary>
		/// create firm
		/// </summary>
		/// <param name="name">name</param>
		/// <param name="phone">phone</param>
		/// <param name="fax">fax number</param>
		/// <param name="email">address</param>
		/// <param name="street">street</param>
		/// <param name="ZIPCode">zip code</param>
		/// <param name="city">city</param>
		/// <param name="countryCode">country code</param>
		/// <param name="note">note</param>
		/// <param name="IC">I.C.</param>
		/// <param name="DIC">D.I.C.</param>
		/// <param name="profit">profit</param>
		/// <param name="clientType">client type</param>
		/// <remarks>
		/// The method may raise exception
		///</remarks>
		[WebMethod(MessageName = "CreateFirm2")]
		public Guid CreateFirm(
			string name, string phone, string fax, string email, string street, string ZIPCode,
			string city, string countryCode, string note, string IC, string DIC,
			double profit, char clientType, string clientMefistosAlias)
		{
			// Same flow as the id-taking overload, except that the service chooses the new id and
			// it is returned unchanged.
			try
			{
				INewFirm newFirm = PrepareFirmForCreation(
					name, phone, fax, email, note, IC, DIC );

				bool addressPresent = false;
				addressPresent |= street != null && street.Length > 0;
				addressPresent |= ZIPCode != null && ZIPCode.Length > 0;
				addressPresent |= city != null && city.Length > 0;

				INewAddress residencyAddress = null;
				if ( addressPresent )
					residencyAddress = new NewAddress( ZIPCode, city, string.Empty, Ixleria.Torlafen.Contacts.Support.NullableGuid.Null, string.Empty, street ); 

				// No connection or preset id is passed here, unlike the overload above.
				Guid id = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact(
					newFirm, null, residencyAddress, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.OFFICE, -1, true );
				
				clientMefistosAlias = DecodeAndTrimStringDatas(clientMefistosAlias);
				
				return id;
			}
			catch ( Exception e )
			{
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}
		
		/// <summary>
		/// create firm
		/// </summary>
		/// <param name="firmName">name of firm</param>
		/// <param name="firmPhone">phone</param>
		/// <param name="firmFax">fax</param>
		/// <param name="firmEmail">email</param>
		/// <param name="firmWWW">firm web page</param>
		/// <param name="firmICO">I.C.</param>
		/// <param name="firmDIC">D.I.C.</param>
		/// <param name="firmAddressZIP">firm address zip</param>
		/// <param name="firmAddressCity">firm address city</param>
		/// <param name="firmAddressNote">firm address note</param>
		/// <param name="firmAddressStreet">firm address street</param>
		/// <param name="firmAddressCountryId">firm country ID</param>
		/// <param name="firmAddressCountry">firm address country</param>
		/// <param name="homeAddressZIP">home address ZIP</param>
		/// <param name="homeAddressCity">home address city</param>
		/// <param name="homeAddressNote">home address note</param>
		/// <param name="homeAddressStreet">home address street</param>
		/// <param name="homeAddressCountryId">country ID</param>
		/// <param name="homeAddressCountry">home address country</param>
		/// <param name="managerOfContact">manager of the contact</param>
		/// <param name="note">note</param>
		/// <returns>null on success or error message</returns>
		[WebMethod]
		public string CreateFirm(
			string firmName, string idPrimaryHQ, string firmCategory, string firmPhone, string firmFax, string firmEmail, string firmWWW,
				string firmICO, string firmDIC, string firmAddressZIP, string firmAddressCity, string firmAddressNote, string firmAddressStreet,
					string firmAddressCountryId, string firmAddressCountry, bool sameAddress, string homeAddressZIP, string homeAddressCity,
					string homeAddressNote, string homeAddressStreet, string homeAddressCountryId, string homeAddressCountry, string managerOfContact, string note)
		{
			// Creates a firm from full form data and returns null on success or the error message,
			// mirroring the string-returning edit but always building new address records.
			try
			{
				// Every field, including the id strings, is decoded and trimmed before any GUID
				// check, so encoded GUIDs are accepted.
				idPrimaryHQ = StringFunctions.DecodeAndTrimStringDatas( idPrimaryHQ );
				firmName = StringFunctions.DecodeAndTrimStringDatas( firmName );
				firmCategory = StringFunctions.DecodeAndTrimStringDatas( firmCategory );
				firmPhone = StringFunctions.DecodeAndTrimStringDatas( firmPhone );
				firmFax = StringFunctions.DecodeAndTrimStringDatas( firmFax );
				firmEmail = StringFunctions.DecodeAndTrimStringDatas( firmEmail );
				firmWWW = StringFunctions.DecodeAndTrimStringDatas( firmWWW );
				firmICO = StringFunctions.DecodeAndTrimStringDatas( firmICO );
				firmDIC = StringFunctions.DecodeAndTrimStringDatas( firmDIC );
				
				firmAddressZIP = StringFunctions.DecodeAndTrimStringDatas( firmAddressZIP );
				firmAddressCity = StringFunctions.DecodeAndTrimStringDatas( firmAddressCity );
				firmAddressNote = StringFunctions.DecodeAndTrimStringDatas( firmAddressNote );
				firmAddressStreet = StringFunctions.DecodeAndTrimStringDatas( firmAddressStreet );
				firmAddressCountryId = StringFunctions.DecodeAndTrimStringDatas( firmAddressCountryId );
				firmAddressCountry = StringFunctions.DecodeAndTrimStringDatas( firmAddressCountry );

				homeAddressZIP = StringFunctions.DecodeAndTrimStringDatas( homeAddressZIP );
				homeAddressCity = StringFunctions.DecodeAndTrimStringDatas( homeAddressCity );
				homeAddressNote = StringFunctions.DecodeAndTrimStringDatas( homeAddressNote );
				homeAddressStreet = StringFunctions.DecodeAndTrimStringDatas( homeAddressStreet );
				homeAddressCountryId = StringFunctions.DecodeAndTrimStringDatas( homeAddressCountryId );
				homeAddressCountry = StringFunctions.DecodeAndTrimStringDatas( homeAddressCountry );

				managerOfContact = StringFunctions.DecodeAndTrimStringDatas( managerOfContact );
				note = StringFunctions.DecodeAndTrimStringDatas( note );

				// Failures from here on, including entity setup and the service call, become the
				// returned message instead of an exception.
				try
				{
					INewFirm firm = new NewFirm();

					// zpracovani primaryHQ
					if ( ConvertFunctions.IsConvertibleToGuid( idPrimaryHQ ) )
						firm.Id_PrimaryHQ = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(idPrimaryHQ));
					else
						firm.Id_PrimaryHQ = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;

					// pokud adresa neni k dispozici, zustane hodnota null
					// zpracovani ID zemi
					Ixleria.Torlafen.Contacts.Support.NullableGuid idHomeCountry;
					// Unlike the edit path, an invalid country id here leaves the free-text
					// country name in place.
					if ( ConvertFunctions.IsConvertibleToGuid( homeAddressCountryId ) )
						idHomeCountry = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(homeAddressCountryId));
					else
						idHomeCountry = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;

					Ixleria.Torlafen.Contacts.Support.NullableGuid idFirmCountry;
					if ( ConvertFunctions.IsConvertibleToGuid( firmAddressCountryId ) )
						idFirmCountry = new Ixleria.Torlafen.Contacts.Support.NullableGuid(new Guid(firmAddressCountryId));
					else
						idFirmCountry = Ixleria.Torlafen.Contacts.Support.NullableGuid.Null;
					
					// zpracovani adresy
					IAddress officeAddress = null;
					IAddress residencyAddress = null;

					// The office address is always built and then dropped if empty, so a form with
					// no office data creates no office record.
					officeAddress = new NewAddress(firmAddressZIP, firmAddressCity, firmAddressCountry, idFirmCountry, firmAddressNote, firmAddressStreet);
					if ( Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty( officeAddress ) )
						officeAddress = null;

					// With sameAddress set, the residency address is a second new record copied
					// from the firm fields, not a shared reference to the office one.
					if ( sameAddress )
					{
						residencyAddress = new NewAddress(firmAddressZIP, firmAddressCity, firmAddressCountry, idFirmCountry, firmAddressNote, firmAddressStreet);
					}
					else
					{
						residencyAddress = new NewAddress(homeAddressZIP, homeAddressCity, homeAddressCountry, idHomeCountry, homeAddressNote, homeAddressStreet);
					}

					// The emptiness check runs after the choice, so copying an empty firm address
					// also yields no residency record.
					if ( Ixleria.Torlafen.Contacts.Functions.IsAddressEmpty( residencyAddress ) )
						residencyAddress = null;
				
					// Same rule as in the edit path: RESIDENCY only when the office address is
					// absent and the residency address exists, otherwise BOTH.
					Address.Type addressType = Address.Type.BOTH;
					if ( officeAddress == null && residencyAddress != null )
						addressType = Address.Type.RESIDENCY;
					
					// zpracovani kontaktnich informaci
					if ( !StringFunctions.IsEmptyString(firmPhone) )
						firm.Phone = new NewPhone(firmPhone);
					// Contact channels are created only for non-empty values; blank ones stay null
					// on the new firm.
					if ( !StringFunctions.IsEmptyString(firmFax) )
						firm.Fax = new NewPhone(firmFax);
					if ( !StringFunctions.IsEmptyString(firmEmail) )
						firm.Email = new NewEmail(firmEmail);
					if ( !StringFunctions.IsEmptyString(firmWWW) )
						firm.WWW = new NewWWW(firmWWW);

					// dalsi informace o pravnicke osobe
					firm.Name		= firmName;
					// Category and the identifiers are stored even when empty.
					firm.Category	= firmCategory;
					firm.ICO		= firmICO;
					firm.DIC		= firmDIC;
						
					// zpracovani ostatnich informaci
					firm.Note = note;
					// Both an empty value and "0" mean "no manager" and store null; any other
					// string is stored as the manager id.
					if ( !StringFunctions.IsEmptyString(managerOfContact) && managerOfContact != "0" )
						firm.Id_Manager			= managerOfContact;
					else
						firm.Id_Manager			= null;

					// The service call is the only persisting step; the returned id is discarded
					// because this overload reports only success or the message.
					Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact( firm, officeAddress, residencyAddress, addressType, 0, true );
				}
				catch ( Exception exception )
				{
					// The caller gets the message text only; this path does not trace.
					return exception.Message;
				}
				// Null is the success signal expected by the caller.
				return null;
			}
			catch ( Exception e )
			{
				TraceFunctions.AddExceptionToTrace( e );
				throw e;
			}
		}
	}

}
