using System;
using System.Web;
using System.Resources;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Ixleria.Torlafen.Activities.Web;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Web.Sessions;
using Ixleria.Torlafen.Activities.Shared;


namespace ASPNetPortal.DesktopModules.Activities
{
	/// <summary>
	///		Summary description for EditEventTrainingControl.
	/// </summary>
	public class EditEventTrainingControl : EditEventControl
	{
		protected Ixleria.Torlafen.Activities.Web.ActivityPersons aktivityPersonsCtrl;

		protected override void  Page_Load(object sender, EventArgs e)
		{
			base.Page_Load(sender, e);
			// The attendee list control is pointed at the current event on every load, after the
			// base has resolved MyEventId.
			aktivityPersonsCtrl.ActivityId = MyEventId;

		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// Adding attendees is only allowed once the event exists, i.e. in edit mode.
			ButtonAddPersonsToActivity.Enabled = IsEdit();
		}

		private void EditEventTrainingControl_EventSave(object sender, System.EventArgs e)
		{
			// Attendees are saved against the id produced by the save, which covers newly created
			// events; the session list is then cleared so it does not leak into the next event.
			aktivityPersonsCtrl.SavePersons(CreatedEventId);
			Session.Remove("ActPers");
		}

		private void lbActivityType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Session["NoRegisterFocusFunction"] = "true";
			SetFocusToFirst();
		}

		#region Web Form Designer generated code
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//			
			InitializeComponent();			
			base.OnInit(e);
		}

		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.EventSave += new Ixleria.Torlafen.Activities.Web.EventSaveHandler(this.EditEventTrainingControl_EventSave);
		}
		#endregion
	}
}
