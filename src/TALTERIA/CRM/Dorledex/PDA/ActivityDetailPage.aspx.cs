namespace TALTERIA.CRM.Dorledex.PDA
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for ActivityDetail.
	/// </summary>
	public class ActivityDetailPage : System.Web.UI.Page
	{

		#region radControl
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region events
		private void Page_Load(object sender, System.EventArgs e)
		{    
			// TaskId is optional, but when present it must be an integer, since int.Parse throws
			// otherwise. It is set here, before the control's own Load runs.
			if (Request.QueryString["TaskId"] != null)
				ActivityDetailCtrl.TaskId = int.Parse(Request.QueryString["TaskId"]);
		}
		#endregion

		#region Web Form Designer generated code
		protected ActivityDetailControl ActivityDetailCtrl;

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		#endregion
	}
}
