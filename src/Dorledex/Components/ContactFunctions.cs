/*
 * Emails a link to one contact's detail page to each given address and reports the outcome to the
 * user. The link targets the person or firm page depending on the contact's type, and each address
 * gets its own Mail built from the ContactSending template with localized placeholder texts.
 * Failures are caught per address so the loop continues, and the sent and failed addresses are
 * joined into one message registered on the current portal page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using MSIEControls;
using Dorledex.Core;
using Coral.Components;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using System.Web.UI;

namespace Dorledex.Components 
{
	public class ContactFunctions
	{
		static public void SendContactToUser(string contactId, string[] destinationEmails)
		{
			// A contactId that is not a Guid ends the call silently: nothing is sent and no
			// message is shown.
			if(ConvertFunctions.IsConvertibleToGuid(contactId))
			{
				IBasicContactWithName contact = (IBasicContactWithName)Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(new Guid(contactId));

				string subject = _.__["functionsSendContactToUserEmailSubject"] + " " + contact.Name;

				string url;

				// Persons and firms have separate detail pages; both links carry the contact id
				// and the CRM tab id.
				if (contact is IBasicPerson)
					url = MSIEControls.Functions.GetCurrentFullURL + "/DesktopModules/Contacts/ShowPersonDetail.aspx?Id_Contact=" + contactId + "&tabid=" + AdminDB.CRMTabID;
				else
					url = MSIEControls.Functions.GetCurrentFullURL + "/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact=" + contactId + "&tabid=" + AdminDB.CRMTabID;

				string successFullSendingAddresses = "";
				string failedSendingAddresses = "";

				foreach (string destinationEmail in destinationEmails)
				{
					ASPNetPortal.Components.Mail mail = new ASPNetPortal.Components.Mail(subject, destinationEmail, Coral.Components.Functions.GetEmailAddressFromUser(),
						HttpContext.Current.Server.MapPath(ASPNetPortal.Functions.GetCurrentEmailTemplatesFolder + "/ContactSending.htm"));

					string linkText = " <a href=\"" + url + "\" " + ASPNetPortal.Components.AdditionalAppSettings.HrefEmailStyle + ">" + HttpUtility.HtmlEncode(contact.Name) + "</a>";

					mail.BodyContentDynamicValues.Add("{ContactName}", linkText);
					mail.BodyContentDynamicValues.Add("{ContactSendingTitle}", _.__["EmailTemplates_ContactSending_Title"]);
					mail.BodyContentDynamicValues.Add("{ContactSendingHeader}", _.__["EmailTemplates_ContactSending_Header"]);
					mail.BodyContentDynamicValues.Add("{ContactSendingContent}", _.__["EmailTemplates_ContactSending_Content"]);

					try
					{
						mail.SendMail();
						// Each address is appended with a trailing ", "; the Substring calls below
						// cut the last two characters, so "a@x, b@y, " becomes "a@x, b@y".
						successFullSendingAddresses += destinationEmail + ", ";
					}
					catch
					{
						failedSendingAddresses += destinationEmail + ", ";
					}
				}
				string informingMessage = "";
				// Length > 1 holds only when at least one address was appended; with an empty
				// address array the empty message is still registered.
				if (successFullSendingAddresses.Length > 1)
					informingMessage = _.__["functionsSendContactToUserMailSentSuccessfullyMessage"] + " " + successFullSendingAddresses.Substring(0, successFullSendingAddresses.Length - 2) + ".";
				if (failedSendingAddresses.Length > 1)
					informingMessage = informingMessage + " " + _.__["functionsSendContactToUserMailFailedAddressEnumMessage"] + " " + failedSendingAddresses.Substring(0, failedSendingAddresses.Length - 2) + ".";

				Functions.RegisterInformingFunction(Portal.Current, informingMessage);
				
			}
		}		
	}
}
