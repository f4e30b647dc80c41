/*
 * Abstract variant of the firm-detail edit control that reuses the base behavior and only wires
 * its own Page_Load, which does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Services;
using Ixleria.Torlafen.Contacts.Support;
using ASPNetPortal;
using ASPNetPortal.Components.UserControls.SelectButton;
using Ixleria.CRM.Parameters.Services;


namespace Dorledex.DesktopModules.Contacts
{
	/// <summary>
	///		Summary description for EditFirmDetail.
	/// </summary>
	public abstract class EditFirmDetailSmallControl : ASPNetPortal.DesktopModules.Contacts.EditFirmDetailControl
	{

		private void Page_Load(object sender, System.EventArgs e)
		{

		}


		protected override void OnInit(EventArgs e)
		{
            // Wiring happens before base.OnInit, so this Load handler is attached before the base
            // control's initialization runs.
            InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{

            this.Load += new System.EventHandler(this.Page_Load);


		}
	}
}
