namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using ASPNetPortal;

    /// <summary>
    /// Wraps the image capture button that saves the map as a picture.
    /// </summary>
    public class RegionCapture : System.Web.UI.UserControl
	{   
        protected ASPNetPortal.Components.WebControls.ImageCaptureButton imageCaptureButton;

        /// <summary>
        /// Kept in view state so the target survives postbacks. A parent must set it before this
        /// control's Load for the button to receive it.
        /// </summary>
        public string TargetID
        {
            get { return (string)this.ViewState["TargetID"]; }
            set { this.ViewState["TargetID"] = value; }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {
            imageCaptureButton.TargetID = TargetID;
        }

        protected override void OnPreRender(EventArgs e)
        {
            imageCaptureButton.Value = _.__["REPORTS_Region_SavePicture"];
            base.OnPreRender (e);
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
			this.Load += new System.EventHandler( this.Page_Load );
		}
		#endregion
	}
}
