namespace Dorledex.DesktopModules.Pharma.Researches
{
	using System;

	using ASPNetPortal;

	/// <summary>
	/// Page listing the research contracts.
	/// </summary>
	public class ResearchContractList : Portal
	{
		#region event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#endregion

		/// <summary>
		/// Hides the base method so callers get the URL of this page without passing its type.
		/// </summary>
		public static new string GetRedirectURL()
		{
			// The type is what identifies the target page to the portal.
			return Portal.GetRedirectURL(typeof(ResearchContractList));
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
