/*
 * Embeds a BusinessOpportunityEditControl inside another form and leaves saving to the host. The
 * embedded control's own buttons are hidden on load, and its firm and contact-person inputs are
 * hidden at render, so the host supplies those values through Save, which passes them to
 * SaveExternal.
 */
namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Web; 
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Activities.DataAccess;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Activities.Components;
	using Ixleria.Torlafen.Catalogs.Entities;
	using Ixleria.Torlafen.Contacts.Entities;
	using Ixleria.Torlafen.Contacts.Components;
	using RoutiX.Entities.Common;
	
	/// <summary>
	///		Summary description for NewBusinessOpportunity.
	/// </summary>
	public abstract class NewBusinessOpportunity : ASPNetPortal.PortalModuleControl
	{
		#region Web Controls

        protected BusinessOpportunityEditControl BOEdit;


        #endregion

        public DropDownList DropDownListAccountManagers
        {
            get { return BOEdit.DropDownListAccountManagers; }
        }

		#region EventHandling

		private void Page_Load(object sender, System.EventArgs e)
		{
            // The buttons are hidden on every load, so saving happens only when the host calls
            // Save.
            BOEdit.SetButtonsVisibility(false);
		}

        protected override void OnPreRender(EventArgs e)
        {
            // Hidden on every render because the host passes the contact, and optionally the
            // contact person, into Save instead.
            BOEdit.SetFirmInputVisibility(false);
            BOEdit.SetContactPersonInputVisibility(false);
        }
		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
        {
            InitializeComponent(); 
            base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        #region remote calls

        /// <summary>
        /// Both overloads return whatever BOEdit.SaveExternal returns; this one passes only the
        /// contact id.
        /// </summary>
        public IBusinessOpportunity Save(Guid idContact)
        {
            return BOEdit.SaveExternal(idContact);
        }
        public IBusinessOpportunity Save(Guid idContact, Int32 accountManagerId, Guid contactPersonId)
        {
            return BOEdit.SaveExternal(idContact, accountManagerId, contactPersonId);
        }

        public void ClearTextBoxes()
        {
             this.BOEdit.ClearTextBoxes();
        }
        #endregion
	}
}
