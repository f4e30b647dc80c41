/*
 * User control that lays out the portal desktop. It wraps its children in a div with id Layout,
 * shows the CRM navigation only on CRM pages, and opens a GeneralContent div after a marker
 * literal in its markup. Visibility is kept in a private flag that Page_Load copies to Navigation,
 * while rendering decides for each child whether to emit it.
 */
namespace ASPNetPortal
{
	using System;
	using System.Web.UI;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for Layout.
	/// </summary>
	[ ParseChildren(false) ]
	public abstract class DesktopLayout : UserControl
	{		

		public DesktopPortalBanner SiteHeader; // for easy access to Breadcrumbs and site navigation properties

		// Customization Start
		public FirmsNavigation Navigation;
		protected System.Web.UI.HtmlControls.HtmlGenericControl CRMNavigation;
        /// <summary>
        /// Passes straight through to the navigation control, so Navigation must be assigned before
        /// either property is used.
        /// </summary>
        public int SecTabId
        {
            get { return this.Navigation.SecTabId; }
            set { this.Navigation.SecTabId = value; }
        }

        public int SecTabIdLevel2
        {
            get { return this.Navigation.SecTabIdLevel2; }
            set { this.Navigation.SecTabIdLevel2 = value; }
        }

		// Customization End

		private bool _isVisible = true;

		/// <summary>
		/// The value is stored in its own field, not in the base property. Setting it to false
		/// hides Navigation in Page_Load but does not stop this control from rendering.
		/// </summary>
		public override bool Visible 
		{
			get { return _isVisible; }
			set { _isVisible = value; }
		}

		#region web form designer generated code

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			Navigation.Visible = this.Visible;	

			// Pages that are not ICRMWebPage never show the navigation, whatever the flag says.
			if((ASPNetPortal.Portal.Current is ICRMWebPage) == false)		
				Navigation.Visible = false;
		}


		protected override void RenderChildren(HtmlTextWriter output) 
		{
			output.AddAttribute(HtmlTextWriterAttribute.Id, "Layout");
			output.RenderBeginTag(HtmlTextWriterTag.Div);

			if (this.HasControls()) 
			{
				bool startGeneralContent = false;
				for (int indexTag = 0; indexTag < this.Controls.Count; indexTag++) 
				{
					Control control = this.Controls[indexTag];
					if(control is FirmsNavigation)
					{
						PortalSettings settings = PortalSettings.Current;
						// The navigation child is emitted only when the active tab, or the tab it
						// highlights, is the CRM tab.
						if(settings.ActiveTab.TabId == AdminDB.CRMTabID || settings.ActiveTab.HighlightTabId == AdminDB.CRMTabID )
							control.RenderControl(output);
					}
					else
						control.RenderControl(output);

					if(control is LiteralControl)
					{
						LiteralControl lit = (LiteralControl)control;
						// The match is case-insensitive. The GeneralContent div opens after the
						// literal holding the marker, so the children that follow render inside
						// it, and its closing tag is written after the loop.
						if(lit.Text.ToLower().IndexOf("desktoplayout end") >= 0)
						{
							startGeneralContent = true;
							output.Write( "<div id=\"GeneralContent\">" );
						}
					}
				}
				if(startGeneralContent)
					output.Write( "\t</div><!-- GeneralContent -->" );
			}
			output.RenderEndTag();
			output.WriteLine("<!-- Layout -->");
		}
	}

}
