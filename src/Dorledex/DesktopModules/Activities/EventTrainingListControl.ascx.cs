/*
 * Extends the activity search with training-event actions: new, edit and delete buttons that are
 * placed inside the listing's OtherFunctions area. New and edit redirect to EditEventTraining. New
 * passes the training activity type id, and edit passes the selected event id. Delete removes the
 * selected activity and reloads the list page. OnInit wires the click handlers before base
 * initialization and then attaches the lookups to their labels. The two Id properties parse the
 * person and firm lookups into nullable GUIDs.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Ixleria.Core;

namespace Dorledex.DesktopModules.Activities
{
    public class EventTrainingListControl : SearchActivityControl
    {
        protected TextBox TextBoxInternalNumber;
        protected Label LabelFirmFromPerson;
        protected ASPNetPortal.Components.UserControls.WebServiceLookup WebServiceLookupFirmFromPerson;
        protected ASPNetPortal.Components.UserControls.WebServiceLookup WebServiceLookupPersons;
        protected ASPNetPortal.Components.WebControls.Panel FunctionPanel;
        protected ASPNetPortal.Components.WebControls.ImageButtonExtended btnNewTraining;
        protected ASPNetPortal.Components.WebControls.ImageButtonExtended btnEditTraining;
        protected ASPNetPortal.Components.WebControls.ImageButtonExtended btnDelTraining;

        /// <summary>
        /// Takes the first part of the persons lookup value, so "P|F" gives P. It stays null when
        /// the firms lookup shows its default item, when the persons value is empty, or when the
        /// first part is not a GUID.
        /// </summary>
        private NullableGuid IdSelectedPerson
        {
            get
            {
                NullableGuid idPerson = null;
				if ( !this.WebServiceLookupFirms.IsDefaultItemSelected && this.WebServiceLookupPersons.Value != string.Empty)
                {
                    // WebServiceLookup can return guid like this idperson|idcompany
                    string[] splittedGuids = this.WebServiceLookupPersons.Value.Split('|');
                    if (ASPNetPortal.Functions.IsConvertibleToGuid(splittedGuids[0]))
                        idPerson = new NullableGuid (new Guid(splittedGuids[0]));
                }

                return idPerson;
            }
        }

        /// <summary>
        /// The whole firm lookup value must convert to a GUID. Anything else, including an empty
        /// value, gives null.
        /// </summary>
        private NullableGuid IdSelectedFirmForPerson
        {
            get
            {
                NullableGuid idFirm = null;
                if (ASPNetPortal.Functions.IsConvertibleToGuid(this.WebServiceLookupFirmFromPerson.Value))
                    idFirm = new NullableGuid(new Guid(this.WebServiceLookupFirmFromPerson.Value));

                return idFirm;
            }
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender (e);
        }

        private void btnNewTraining_ServerClick (object sender, System.Web.UI.ImageClickEventArgs e)
        {
			// The new-training link carries the training activity type id as "type", while editing
			// passes "idEvent" instead.
			int tyId = Ixleria.Torlafen.Activities.Services.ActivityTypeServices.GetTrainingActivityID();
			Response.Redirect(ASPNetPortal.Functions.GetCurrentFullURL + "/DesktopModules/Activities/EditEventTraining.aspx?type="+tyId.ToString()+"&tabid=" + AdminDB.CRMTabID + "&highlightTabId=" + AdminDB.CRMTabID);
			
        }

        private void btnEditTraining_ServerClick (object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strIDEvent = this.Activities.SelectedId;
			
            // With no row selected, nothing happens and no redirect is made.
            if (!ASPNetPortal.Functions.IsEmptyString(strIDEvent))
				Response.Redirect(ASPNetPortal.Functions.GetCurrentFullURL + "/DesktopModules/Activities/EditEventTraining.aspx?idEvent="+strIDEvent+"&tabid=" + AdminDB.CRMTabID + "&highlightTabId=" + AdminDB.CRMTabID);
        }

        private void btnDelTraining_ServerClick(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string strIDEvent = this.Activities.SelectedId;
			
            // The selected id is parsed as an int for deletion. The redirect below runs whether or
            // not a row was selected, so the list page is always reloaded.
            if (!ASPNetPortal.Functions.IsEmptyString(strIDEvent))
				ActivityServices.DeleteActivity(int.Parse(strIDEvent));
			
			Response.Redirect(ASPNetPortal.Functions.GetCurrentFullURL + "/DesktopModules/Activities/EventTrainingList.aspx?tabid=" + AdminDB.CRMTabID + "&highlightTabId=" + AdminDB.CRMTabID);
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);

            this.WebServiceLookupFirmFromPerson.AttachedLabel   = this.LabelFirmFromPerson;
            this.WebServiceLookupPersons.AttachedLabel          = this.LabelContact;

            // Adds FunctionPanel to the child controls of the listing's OtherFunctions control, so
            // the three training buttons sit inside the listing.
            Dorledex.Components.Functions.AddControlsToChildControlsCollection(this.Activities.OtherFunctions, new Control[] { this.FunctionPanel });
        }

        private void InitializeComponent()
        {
            this.btnNewTraining.Click += new System.Web.UI.ImageClickEventHandler(this.btnNewTraining_ServerClick);
            this.btnEditTraining.Click += new System.Web.UI.ImageClickEventHandler(this.btnEditTraining_ServerClick);
            this.btnDelTraining.Click += new System.Web.UI.ImageClickEventHandler(this.btnDelTraining_ServerClick);
        }
    }
}
