/*
 * The page hosts EditEventControl and works out the business opportunity, headquarters and contact
 * person it belongs to. It reads these from request values first and falls back to the event being
 * edited. Person and HeadQuarter cache what they find in private fields, and HeadQuarter asks
 * Person first, so the person lookup runs before the headquarters lookup. BusinessOpportunity is
 * recomputed on each read. Before rendering, a deleted headquarters sets the control's Editable to
 * false. The static methods hand this page's type and a table of context parameters to a module
 * control to build a redirect.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using Ixleria.Torlafen.Activities;
using Ixleria.Torlafen.Contacts;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Activities.Entities;
using Functions = ASPNetPortal.Functions;

namespace Ixleria.Torlafen.Activities.Web {
	/// <summary>
	/// Zobrazuje formular starajici se o tvorbu a editaci udalosti a ukolu
	/// </summary>
	/// <remarks>
	/// Datova cast klice redirectu:
	///		- type - je Type stranky kontrolu kterou chceme zobrazit
	///		- idBusinessOpportunity - id podnikatelske prilezitosti (null je povoleno - spojitost s businessopportunity je pak null)
	///		- idEvent - null pokud vytvarime novou ucast, jinak id ucasti
	/// </remarks>
	public class EditEvent : ActivityBaseWebForm {
		protected ASPNetPortal.DesktopModules.Activities.EditEventControl EditEventControl;

        /// <summary>
        /// Recomputed on every read. A positive IdBusinessOpportunity request value wins, e.g. "12"
        /// loads opportunity 12. Otherwise a positive idEvent uses the edited event's
        /// BusinessOpportunityId. Zero, negative or non-numeric values fall through, and null is
        /// returned when neither source gives a positive id.
        /// </summary>
        public override IBusinessOpportunity BusinessOpportunity 
        {
            get 
            {
                //1. try to take from request, 2. try to take from edited event
                int idBU = -1;
                if (Functions.IsConvertibleToInt32(Context.Request["IdBusinessOpportunity"])) idBU = int.Parse(Context.Request["IdBusinessOpportunity"]);
                IBusinessOpportunity businessOpportunity =null;
                if (idBU > 0)
                {
                    businessOpportunity = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(idBU);
                    return businessOpportunity;
                }
                else
                {
                    int idEvent =0;
                    if (Functions.IsConvertibleToInt32(Context.Request["idEvent"])) idEvent = int.Parse(Context.Request["idEvent"]);
                    if (idEvent > 0)
                    {
                        IEvent e = EditEventControl.EditedEvent;
                        idBU = e.BusinessOpportunityId;
                        if (idBU > 0)
                        {
                            businessOpportunity = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(idBU);
                            return businessOpportunity;
                        }
                    }
                    return null;
                }
             }
        }

        public override IBasicHeadQuarters HeadQuarter 
        {
            get 
            {
                // Only a found headquarters is reused; a null result is computed again on the next
                // read.
                if (headQuarter != null) return headQuarter;

                //1. try to take from person
                if (Person != null && !Person.Id_PrimaryHQ.IsNull)
                {
                    // Once Person has a primary HQ this result is returned even when the cast
                    // gives null, so the event and opportunity steps below are skipped.
                    IBasicContact tmp = Contacts.Services.Contacts.GetBasicContactByPrimaryKey(Person.Id_PrimaryHQ.ToGuid());
                    headQuarter =  tmp as IBasicHeadQuarters;
                    return headQuarter;
                }

                //2. try to take from Event
                Guid idContact = Guid.Empty;
                int idEvent = 0;
                if (Functions.IsConvertibleToInt32(HttpContext.Current.Request["IdEvent"])) idEvent = int.Parse(HttpContext.Current.Request["IdEvent"]);
                IEvent editedEvent;
                if (idEvent > 0)
                {
                    editedEvent = EditEventControl.EditedEvent;
                    // The customer is taken only when the event has one; otherwise the business
                    // opportunity step runs.
                    if (!editedEvent.CustomerId.IsNull) idContact = new Guid(editedEvent.CustomerId.ToString());
                }

                //3. try to take from Business opportunity
                if (idContact == Guid.Empty)
                {
                    int idBU = -1;
                    if (Functions.IsConvertibleToInt32(Context.Request["IdBusinessOpportunity"])) idBU = int.Parse(Context.Request["IdBusinessOpportunity"]);
                    if (idBU > 0)
                    {
                        IBusinessOpportunity bo = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(idBU);
                        // The opportunity's customer becomes the contact to resolve below.
                        idContact = bo.CustomerId;
                    }
                }


                

                if (idContact != Guid.Empty)
                {
                    IBasicContact tmp = Contacts.Services.Contacts.GetBasicContactByPrimaryKey(idContact);
                    // The cast gives null when the contact is not a headquarters; the next line
                    // handles that by following the contact's primary HQ.
                    headQuarter = tmp as IBasicHeadQuarters;
                    
                    //if contact is a person
                    if (headQuarter == null && tmp != null && tmp.Id_PrimaryHQ != Ixleria.Torlafen.Contacts.Support.NullableGuid.Null) headQuarter = Contacts.Services.Contacts.GetBasicContactByPrimaryKey((Guid)tmp.Id_PrimaryHQ) as IBasicHeadQuarters;
                    return headQuarter;
                }

                // Reached when none of the three sources gave a contact id.
                return null;
            }
        }

        /// <summary>
        /// Cached in _Person once found. A non-empty idContactPerson takes precedence, and only
        /// when it is absent or empty does a non-empty IdEvent lead to the edited event's contact
        /// person. If neither applies, or the event has no contact person, null is returned and the
        /// lookup repeats on the next read.
        /// </summary>
        public override IBasicPerson Person {
			get {      
                //already loaded person
                if (_Person != null)
                    return _Person;

                //1st taken from QueryString
                string idEvent = base.Request["IdEvent"];
                string personId = base.Request["idContactPerson"];
                if ((personId != null) && (personId.Length > 0))
                    _Person = Contacts.Services.Contacts.GetBasicPersonById( new Guid(personId) );
                //2nd - taken from customer in record
                else if ((idEvent != null) && (idEvent.Length > 0))
                {
                    IEvent o = EditEventControl.EditedEvent;
                    if(!o.ContactPersonId.IsNull)_Person = Contacts.Services.Contacts.GetBasicPersonById(o.ContactPersonId.ToGuid());
                }
                return _Person;
            }
		}
		
		/// <summary>
		/// Presmeruje na formular pro editaci udalosti
		/// </summary>
		public static void Redirect(ASPNetPortal.PortalModuleControl control, System.Collections.Hashtable contextParams) {            
			// Passes this page's type and the caller's parameters to the control's own Redirect.
			control.Redirect(typeof(EditEvent), contextParams);
		}

		public static string GetRedirectURL(ASPNetPortal.PortalModuleControl control, System.Collections.Hashtable contextParams) {            
			// Builds the same target as Redirect but returns the URL from the control instead of
			// redirecting.
			return control.GetRedirectURL(typeof(EditEvent), contextParams);
		}


		protected override void OnPreRender(System.EventArgs e)
		{
            // Reading HeadQuarter here may run its whole lookup. Only an existing, deleted
            // headquarters turns editing off; a null one leaves the control editable.
            if (HeadQuarter != null && HeadQuarter.IsDeleted)
                EditEventControl.Editable = false;
            base.OnPreRender (e);				
		}

        #region private members
        /// <summary>
        /// Cache for HeadQuarter; it stays null until a headquarters is found.
        /// </summary>
        private IBasicHeadQuarters headQuarter = null;
        private IBasicPerson _Person = null;
        #endregion


    }




}
