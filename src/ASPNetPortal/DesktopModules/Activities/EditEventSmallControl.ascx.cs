/*
 * Extends the event editing control with a compact time layout of optional duration, time and
 * from/to labels, start and finish text boxes and a duration list. Checking the whole-day box
 * hides these fields and unchecking it shows them again. Pre-render data-binds the labels and
 * registers the date-time client script. CorrectFinishTime derives the finish text from the start
 * time plus the chosen duration.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ASPNetPortal;

using System.Threading;
using Culture=System.Threading.Thread;

using Ixleria.Torlafen.Activities.Web;


namespace ASPNetPortal.DesktopModules.Activities
{
	/// <summary>
	///		Summary description for EditEventSmallControl..
	/// </summary>
	public abstract class EditEventSmallControl : EditEventControl
	{
		/// <summary>
		/// These labels are optional: each stays null when the markup declares no control with that
		/// ID, which is why every use below checks for null.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblDuration;
		protected System.Web.UI.WebControls.Label lblTime;
		protected System.Web.UI.WebControls.Label lblTimeFrom;
		protected System.Web.UI.WebControls.Label lblTimeTo;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Does nothing when no duration is chosen or the event is whole-day. Start 9:30 with a
		/// value of 45 gives 10:15. Minutes are not zero-padded, so 9:00 plus 5 gives "9:5". The
		/// hour wraps past midnight, so 23:30 plus 60 gives 0:30. A non-numeric value makes
		/// Convert.ToInt32 throw.
		/// </summary>
		protected void CorrectFinishTime()
		{
			// calculate end of interval
			if (lbDuration.SelectedItem.Value != "" && !checkWholeDay.Checked)
			{
				TimeSpan ts=GetTime(txtStartTime.Text);
				int totalm=Convert.ToInt32(lbDuration.SelectedItem.Value);
				ts=GetTime(txtStartTime.Text).Add(new TimeSpan(0,totalm,0));;
				txtFinishTime.Text=""+ts.Hours+":"+ts.Minutes;
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// The label's text is set after base.OnPreRender so the base cannot overwrite it.
			lblFrom.Text = _["ACTIVITIES_EditEventControl_EventFinishdate"];
			// DataBind evaluates each present label's binding expressions once the base pre-render
			// has run.
			if (lblDuration != null) lblDuration.DataBind();
			if (lblTime != null) lblTime.DataBind();
			if (lblTimeFrom != null) lblTimeFrom.DataBind();
			if (lblTimeTo != null) lblTimeTo.DataBind();

			// register client scripts
			Page.RegisterClientScriptBlock("activitiesDateTime",
				"<script language=\"javascript\" src=\"" + Functions.GetCurrentFullURL + "/ClientScripts/ActivitiesDateTime.js\"></script>");
		}

		/// <summary>
		/// The base handler runs first. Whole-day then hides every time input and label, and
		/// otherwise shows them all again.
		/// </summary>
		protected override void checkWholeDay_CheckedChanged(object sender, System.EventArgs e)
		{
			base.checkWholeDay_CheckedChanged(sender, e);

			if (checkWholeDay.Checked)
			{
				txtFinishTime.Visible=false;
				txtStartTime.Visible=false;
				if (lblDuration != null) lblDuration.Visible=false;
				if (lblTime != null) lblTime.Visible=false;
				if (lblTimeFrom != null) lblTimeFrom.Visible=false;
				if (lblTimeTo != null) lblTimeTo.Visible=false;
				if (lbDuration != null) lbDuration.Visible=false;
			}
			else
			{
				txtFinishTime.Visible=true;
				txtStartTime.Visible=true;
				if (lblDuration != null) lblDuration.Visible=true;
				if (lblTime != null) lblTime.Visible=true;
				if (lblTimeFrom != null) lblTimeFrom.Visible=true;
				if (lblTimeTo != null) lblTimeTo.Visible=true;
				if (lbDuration != null) lbDuration.Visible=true;
			}
		}

		private void lbActivityType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Session["NoRegisterFocusFunction"] = "true";
			SetFocusToFirst();
		}

		#region Web Form Designer generated code
		
		/// <summary>
		/// Wiring runs before base.OnInit, so the Load and CheckedChanged handlers are attached
		/// before those events can fire.
		/// </summary>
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.checkWholeDay.CheckedChanged += new System.EventHandler(this.checkWholeDay_CheckedChanged);
		}
		#endregion
	}
}
