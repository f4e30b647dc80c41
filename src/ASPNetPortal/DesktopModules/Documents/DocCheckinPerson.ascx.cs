/*
 * Supplies the portal base with the context of a document check-in for one person. The person is
 * resolved from the contact id held by the embedded DocCheckinPersonControl, and the headquarters
 * comes from that person's primary headquarters id. No business opportunity is supplied. Each
 * property reads the control again, so the values follow whatever contact id the control holds at
 * the time of the call.
 */
namespace ASPNetPortal.DesktopModules.Documents
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using ASPNetPortal.DesktopModules.Documents;
	using ASPNetPortal.DesktopModules.Contacts;
	using Ixleria.Torlafen.Documents;
	using Ixleria.Torlafen.Documents.Entities;
	using Ixleria.Torlafen.Documents.Exceptions;
	using Ixleria.Torlafen.Documents.PublicEntities;
	using Ixleria.Torlafen.Documents.Services;
	using Dorledex.DesktopModules.Documents;
	using Ixleria.Torlafen.Contracts.PublicEntities;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Ixleria.Torlafen.Contacts.Services;

	public class DocCheckinPerson : Dorledex.Portal
	{
		#region Page members
		protected Dorledex.DesktopModules.Documents.DocCheckinPersonControl DocCheckinPersonControl;

        /// <summary>
        /// Returns null when the control holds no contact id; otherwise it loads the person through
        /// the contacts service by that id.
        /// </summary>
        protected Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson GetPerson()
        {
            Ixleria.Torlafen.Contacts.Support.NullableGuid contactId = DocCheckinPersonControl.contactId;
            return  contactId != null
                    ? Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicPersonById((Guid)contactId) : null;
            
        }

        public override Ixleria.Torlafen.Activities.Entities.IBusinessOpportunity BusinessOpportunity
        {
            get
            {
                return null;
            }
        }

        public override Ixleria.Torlafen.Contacts.PublicEntities.IBasicHeadQuarters HeadQuarter
        {
            get
            {
                // The chain returns null at any missing link: no person, no primary headquarters
                // id, or a contact that is not a headquarters, in which case the as cast yields
                // null.
                if (GetPerson() == null) return null;
                Ixleria.Torlafen.Contacts.Support.NullableGuid PrimaryHQ = GetPerson().Id_PrimaryHQ;
                if (PrimaryHQ == Ixleria.Torlafen.Contacts.Support.NullableGuid.Null) return null;
                return Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey((Guid)PrimaryHQ)
                    as Ixleria.Torlafen.Contacts.PublicEntities.IBasicHeadQuarters;
            }
        }

        public override Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson Person
        {
            get
            {
                return GetPerson();
            }
        }
		#endregion
	}
}
