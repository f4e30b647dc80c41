/*
 * Imports partner records from OmegaPartnerServices into the contacts store as firms, either
 * updating the firm whose OmegaId matches or creating one and writing its new id back. It also
 * converts OmegaInvoice records to Invoice objects and stores them. For each periodical invoicing
 * that is due, it emails an invoicing request, records that the request was sent, and saves a
 * non-periodical copy of the invoicing with its items. Link formats and mail addresses are read
 * from app settings on every access. WebUrl and WebFolder are read once and then kept in static
 * fields.
 */
using System;
using System.Text;
using Omega.Entities;
using Omega.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.Services;
using System.Net.Mail;
using System.Web;
using System.Data.SqlClient;


namespace CRMS3Manager.Services
{
	public class OmegaServices
	{
		/// <summary>
		/// Used in SendInvoicing as a format string, with WebUrl as argument 0 and the firm's
		/// contact id as argument 1.
		/// </summary>
		private static string LinkToFirm
		{
			get
			{
				string link = ASPNetPortal.Functions.GetStringFromAppSettings("LinkToFirm");

				return link;
			}
		}

		/// <summary>
		/// Formatted like LinkToFirm, with WebUrl as argument 0 and the contact person's id as
		/// argument 1.
		/// </summary>
		private static string LinkToPerson
		{
			get
			{
				string link = ASPNetPortal.Functions.GetStringFromAppSettings("LinkToPerson");

				return link;
			}
		}

        /// <summary>
        /// A null value means the setting has not been loaded yet, so if the setting itself is null
        /// the lookup runs again on every access.
        /// </summary>
        private static string _WebUrl = null;
        private static string WebUrl
        {
            get
            {
                if (_WebUrl != null)
                {
                    return _WebUrl;
                }
                ExtendedConfigurationSettings ecs = new ExtendedConfigurationSettings();

                _WebUrl = ecs["WebURL"];

                return _WebUrl;
            }
        }

        private static string _WebFolder = null;
        private static string WebFolder
        {
            get
            {
                if (_WebFolder != null)
                {
                    return _WebFolder;
                }
               ExtendedConfigurationSettings ecs = new ExtendedConfigurationSettings();

                _WebFolder = ecs["WebFolder"];

                return _WebFolder;
            }
        }

		/// <summary>
		/// Sender address of the invoicing request mail.
		/// </summary>
		private static string OmegaInvoicingFrom
		{
			get
			{
				string from = ASPNetPortal.Functions.GetStringFromAppSettings("OmegaInvoicingFrom");

				return from;
			}
		}

		/// <summary>
		/// Recipient address of the invoicing request mail.
		/// </summary>
		private static string OmegaInvoicingTo
		{
			get
			{
				string to = ASPNetPortal.Functions.GetStringFromAppSettings("OmegaInvoicingTo");

				return to;
            }
		}

		/// <summary>
		/// If CreateFirm throws, the loop stops and the finally block still closes the connection.
		/// Partners handled before the failure stay imported.
		/// </summary>
		public static void ImportContacts()
		{
			OmegaPartner[] omegaPartners = OmegaPartnerServices.GetAllPartners();
			// The contact connection stays open for the whole loop, so each CreateFirm call can
			// use it.
			// Each read of TorlafenContacts makes a new connection, so the opened one is kept to be
			// closed.
			SqlConnection contactsConnection = ASPNetPortal.Connections.TorlafenContacts;
			contactsConnection.Open();
			try
			{
				foreach (OmegaPartner op in omegaPartners)
					CreateFirm(op);
			}
			finally
			{
				contactsConnection.Close();
			}
		}

		/// <summary>
		/// An exception from conversion or from CreateInvoice stops the import, and invoices
		/// already created are kept.
		/// </summary>
		public static void ImportSendInvoices()
		{
			OmegaInvoice[] omegaInvoices = OmegaInvoiceServices.GetAllInvoices();
			Invoice[] invoices = Invoice.GetObjectFromArrayOfInvoice( omegaInvoices );
			foreach ( Invoice i in invoices )
				InvoiceServices.CreateInvoice( i );
		}

		/// <summary>
		/// The partner is matched to a contact through OmegaId. A new firm's id is written back to
		/// the partner, so the next import updates that firm instead of creating a duplicate.
		/// </summary>
		private static void CreateFirm( OmegaPartner op )
		{
			IBasicContactSearchExample example = new BasicContactSearchExample();
			example.OmegaId = op.ID;
			IBasicContactWithName[] contacts = Ixleria.Torlafen.Contacts.Services.Contacts.FindContactsByExample( example, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.U, null );
			// When several contacts match, only the first is updated.
			if ( contacts.Length > 0 )
			{
				// update existing firm data...

				IFirm firm = Ixleria.Torlafen.Contacts.Services.Contacts.GetFirmById( contacts[ 0 ].Id_Contact );
				firm.Phone = new NewPhone( op.Phone );
				firm.Fax = new NewPhone( op.Fax );
				firm.Email = new NewEmail( op.EMail );
				firm.WWW = new NewWWW( op.Http );
				firm.Name = op.PartnerFirmaMeno;
				firm.BusinessName = op.PartnerFirmaMeno;
				firm.Category = op.PartnerFirmaMeno;
				firm.ICO = op.PartnerICO;
				// Joins the two tax fields with " / ", e.g. "123" and "SK123" give "123 / SK123".
				// Two empty values still give " / ".
				firm.DIC = op.PartnerDIC + " / " + op.PartnerDICX;
				// A newline is added only when Poznamka is not empty, e.g. "A" and "B" give
				// "A\nB", while "" and "B" give "B". Poznamka must not be null, since its Length
				// is read.
				firm.Note = op.Poznamka + ( op.Poznamka.Length > 0 ? "\n" : "" ) + op.KontaktneOsoby;
				firm.IsNoteVisible = true;
				// The current portal user's email becomes the manager of every firm the import
				// touches.
				firm.Id_Manager = ASPNetPortal.PortalSecurity.UserEmail;
				// The territory is looked up by the partner's city name.
				int territoryId = TerritoryServices.GetTerritoryIdByName( op.PartnerMesto );
				firm.TerritoryId = territoryId;

				NullableGuid countryId = CountryServices.GetCountryIdByName( op.PartnerStat );
                IAddress address = new NewAddress(op.PartnerPSC, op.PartnerMesto, op.PartnerStat, countryId, String.Empty, op.PartnerUlica);
                // The postal address holds only PartnerFirmaStredisko, in its last field, with no
                // country. The other fields are empty.
                IAddress postalAddress = new NewAddress(String.Empty, string.Empty, String.Empty, NullableGuid.Null, String.Empty, op.PartnerFirmaStredisko);
				// The postal address is passed before the main address, in the same order
				// CreateContact uses below.
				Ixleria.Torlafen.Contacts.Services.Contacts.UpdateContact( firm, postalAddress, address, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Address, false);
			}
			else
			{
				// create new firm...

				INewFirm firm = new NewFirm();
				firm.Phone = new NewPhone( op.Phone );
				firm.Fax = new NewPhone( op.Fax );
				firm.Email = new NewEmail( op.EMail );
				firm.WWW = new NewWWW( op.Http );
				firm.Name = op.PartnerFirmaMeno;
				firm.BusinessName = op.PartnerFirmaMeno;
				firm.Category = op.PartnerFirmaMeno;
				firm.ICO = op.PartnerICO;
				firm.DIC = op.PartnerDIC + " / " + op.PartnerDICX;
				firm.Note = op.Poznamka + ( op.Poznamka.Length > 0 ? "\n" : "" ) + op.KontaktneOsoby;
				firm.IsNoteVisible = true;
				firm.Id_Manager = ASPNetPortal.PortalSecurity.UserEmail;
				int territoryId = TerritoryServices.GetTerritoryIdByName( op.PartnerMesto );
				firm.TerritoryId = territoryId;

				NullableGuid countryId = CountryServices.GetCountryIdByName( op.PartnerStat );
                IAddress address = new NewAddress(op.PartnerPSC, op.PartnerMesto, op.PartnerStat, countryId, string.Empty, op.PartnerUlica);
				IAddress postalAddress = new NewAddress( "", "", "", NullableGuid.Null, "", op.PartnerFirmaStredisko );

				// CreateContact returns the new firm's Guid, which is then stored on the partner.
				System.Guid firmId = Ixleria.Torlafen.Contacts.Services.Contacts.CreateContact( firm, postalAddress, address, Ixleria.Torlafen.Contacts.PublicEntities.Address.Type.Address, -1, false);
				OmegaPartnerServices.UpdateOmegaId( op.ID, firmId );
			}
		}

		/// <summary>
		/// For each invoicing, the mail is sent before anything is recorded. If sending fails,
		/// nothing is recorded for that invoicing and the exception ends the loop. Invoicings
		/// handled earlier stay processed.
		/// </summary>
		public static void ProcessPeriodicalInvoicing()
		{
			Invoicing[] invoicings = InvoicingServices.GetPeriodicalInvoicingForSending();
			PeriodicalInvoicingSended pis;
			foreach ( Invoicing i in invoicings )
			{
				try
				{
					SendInvoicing( i );
					pis = new PeriodicalInvoicingSended();
					pis.IdInvoicing = i.Id;
					PeriodicalInvoicingSendedServices.AddPeriodicalInvoicingSended( pis );
					// The in-memory invoicing is marked non-periodical before CreateInvoicing
					// saves it. The id that call returns is the one the copied items are attached
					// to.
					i.Periodical = false;
					int invoicingId = InvoicingServices.CreateInvoicing( i );
					InvoicingItem invoicingItem;
					foreach ( InvoicingItem ii in i.InvoicingItems )
					{
						// Each item is copied and then pointed at the new invoicing id.
						invoicingItem = new InvoicingItem( ii );
						invoicingItem.IdInvoicing = invoicingId;
						InvoicingItemServices.CreateInvoicingItem( invoicingItem );
					}
				}
				catch ( Exception exc )
				{
					throw exc;
				}
			}
		}

		/// <summary>
		/// The body is built from an HTML template in WebFolder. Each key added to
		/// BodyContentDynamicValues is a placeholder in that template and is replaced by its value.
		/// </summary>
		private static void SendInvoicing( Invoicing i )
		{
			ASPNetPortal.Components.Mail m = new ASPNetPortal.Components.Mail();

            // The windows-1250 code page covers the Czech characters used in the subject and in
            // the table headers.
            m.BodyEncoding = System.Text.Encoding.GetEncoding("windows-1250");
            m.BodyContentEncoding = System.Text.Encoding.GetEncoding("windows-1250");

            m.Subject = "Pravidelná žádost o vystavení faktury - " + ((IBasicHeadQuarters)i.Firm).Name;
            m.From = OmegaInvoicingFrom;
            m.To = OmegaInvoicingTo;
            m.BodyContentPath = WebFolder + "/EmailTemplates/PortalCss/OmegaInvoicing.htm";

            m.BodyContentDynamicValues.Add("{FirmName}", ((IBasicHeadQuarters)i.Firm).Name);

            // Firm is cast to IBasicContact to get its contact id for the link. The firm name
            // above comes through IBasicHeadQuarters.
            string firmUrl = String.Format(LinkToFirm, WebUrl, ((IBasicContact)i.Firm).Id_Contact.ToString());

            m.BodyContentDynamicValues.Add("{FirmUrl}", firmUrl);
            m.BodyContentDynamicValues.Add("{Description}", i.Description);
            m.BodyContentDynamicValues.Add("{DateOfExposition}", i.DateOfExposition.ToShortDateString());
            m.BodyContentDynamicValues.Add("{DateOfTaxFilling}", i.DateOfTaxFilling.ToShortDateString());

            // Both contact-person placeholders are always given a value, so when there is no
            // contact person the template shows empty text instead of the raw tokens.
            if (i.ContactPerson == null)
            {
                m.BodyContentDynamicValues.Add("{ContactPersonName}", String.Empty);
                m.BodyContentDynamicValues.Add("{ContactPersonUrl}", String.Empty);
            }
            else
            {
                m.BodyContentDynamicValues.Add("{ContactPersonName}", ((IBasicContactWithName)i.ContactPerson).Name);

                // The person link uses IdContactPerson, not an id read from the ContactPerson
                // object.
                string personUrl = String.Format(LinkToPerson, WebUrl, i.IdContactPerson.ToGuid().ToString());

                m.BodyContentDynamicValues.Add("{ContactPersonUrl}", personUrl);
            }

            m.BodyContentDynamicValues.Add("{OrderNumber}", i.OrderNumber);
            m.BodyContentDynamicValues.Add("{InvoicingType}", i.InvoicingType.Name);
            // The '#' places show no leading zeros and the spaces are literal characters. The
            // decimal separator follows the current culture, and the currency name is appended
            // after a space.
            m.BodyContentDynamicValues.Add("{Price}", i.Price.ToString("### ### ### ###.00") + " " + i.Currency.Name);
            m.BodyContentDynamicValues.Add("{Applicant}", i.Applicant);

            // The table has eight header cells. Each item row below adds its cells in the same
            // column order, so a new column has to be added in both places.
            string items = "<table border=\"1\"><tr><td align=\"center\"><b>Popis</b></td><td align=\"center\"><b>Typ položky</b></td><td align=\"center\"><b>Skupina</b></td><td align=\"center\"><b>Počet</b></td><td align=\"center\"><b>Jednotka</b></td><td align=\"center\"><b>JC</b></td><td align=\"center\"><b>Cena</b></td><td align=\"center\"><b>DPH</b></td></tr>";

            foreach (InvoicingItem ii in i.InvoicingItems)
            {
                items += "<tr>";
                items += String.Format("<td>{0}</td>", ii.Description);
                items += String.Format("<td>{0}</td>", ii.ItemType.Name);
                items += String.Format("<td>{0}</td>", ii.ProductGroup.Name);
                items += String.Format("<td align=\"right\">{0}</td>", ii.Amount.ToString("### ### ### ###.00"));
                items += String.Format("<td>{0}</td>", ii.Unit.Name);
                items += String.Format("<td align=\"right\">{0}</td>", ii.UnitPrice.ToString("### ### ### ###.00"));
                items += String.Format("<td align=\"right\">{0}</td>", ii.Price.ToString("### ### ### ###.00"));
                items += String.Format("<td>{0}</td>", ii.TaxRate.Name);
                items += "</tr>";
            }

            items += "</table>";

            m.BodyContentDynamicValues.Add("{Items}", items);
            // The template's label texts are taken from app settings, so the labels can be changed
            // without editing the template.
            m.BodyContentDynamicValues.Add("{OmegaInvoicingTitle}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_Title"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingFirmName}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_FirmName"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingDescription}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_Description"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingExpositionDate}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_ExpositionDate"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingTaxFillingDate}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_TaxFillingDate"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingContactPerson}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_ContactPerson"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingOrderNumber}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_OrderNumber"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingInvoicingType}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_InvoicingType"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingPrice}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_Price"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingApplicant}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_Applicant"));
            m.BodyContentDynamicValues.Add("{OmegaInvoicingItems}", ASPNetPortal.Functions.GetStringFromAppSettings("EmailTemplates_OmegaInvoicing_Items"));

            // SendMail reports failure by returning false. The last recorded error is thrown,
            // which stops ProcessPeriodicalInvoicing before the send is recorded.
            if (!m.SendMail())
                throw m.OccuredErrors[m.OccuredErrors.Length - 1];
		}
	}
}
