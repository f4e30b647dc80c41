/*
 * Shows a list of cultures in a repeater and keeps the user's chosen culture in
 * browserCultureInfo. Each row that is not the current culture gets a select button. Its onclick
 * writes the row index into a hidden input, which Render emits. OnInit reads that input on the
 * next post back. When ChangeCultureOnlyForCurrentPage is true, the index is kept in view state
 * under "PageCultureID" and resolved with GetCulture; otherwise AssingCulture is called with it.
 * GetCultureInfo runs from LoadViewState and on the first Page_Load, so the culture is set before
 * Rebind binds the rows.
 */
namespace ASPNetPortal
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using Talteria.CRM.Core.Licensing;
	using System.Globalization;

	public abstract class Cultures: ASPNetPortal.PortalModuleControl
	{
		protected System.Web.UI.WebControls.Repeater Repeater1;
		protected System.Web.UI.WebControls.Label LabelInfoMessage;

		protected override void LoadViewState(object o)
		{
			base.LoadViewState(o);
			GetCultureInfo();
		}
		
		private void GetCultureInfo()
		{
			// The two else branches belong to different ifs. With page-only mode and no stored
			// index, the table is scanned for the row whose Name matches the session culture,
			// ignoring case, and that index is stored. A stored index is resolved directly, and
			// the other mode takes the session culture.
			if(_ChangeCultureOnlyForCurrentPage)
			if(this.ViewState[ViewStateCultureItem] == null)
			{
				DataSet ds = cultures.GetCultures();		
				CulturesDataTable = ds.Tables[0];				
				
				// If no row matches, index 0 is used. For example, with rows "en-US" and "cs-CZ"
				// and a session culture of "cs-CZ", id becomes 1.
				int id = 0;
				for(int i=0; i < CulturesDataTable.Rows.Count; i++) 
					if(string.Compare(CulturesDataTable.Rows[i]["Name"].ToString() , CulturesDB.SetCultureInfoFromSession().Name , true) == 0) { id = i; break;}
					
				browserCultureInfo = cultures.GetCulture(id);
				this.ViewState[ViewStateCultureItem] = id;			
			}
			else
			browserCultureInfo = cultures.GetCulture(Convert.ToInt32( this.ViewState[ViewStateCultureItem] ));
			else
			browserCultureInfo = CulturesDB.SetCultureInfoFromSession();

		}

		private static string ViewStateCultureItem = "PageCultureID";

		protected System.Globalization.CultureInfo browserCultureInfo = null;
		protected CulturesDB cultures = new CulturesDB();
		private bool _ChangeCultureOnlyForCurrentPage = true;
		private System.Data.DataTable CulturesDataTable = null;


		private void Page_Load(object sender, System.EventArgs e)
		{
			RegisterJsScripts();
			if(!this.IsPostBack) 
			{
				GetCultureInfo();
				Rebind();
			}
			// This check runs on every load, including post backs, and shows the info label in
			// place of an empty list.
			if(Repeater1.Items.Count == 0)
			{
				Repeater1.Visible = false;
				LabelInfoMessage.Visible = true;
			}
		}

		protected void Rebind()
		{
			// Reuses the table GetCultureInfo may already have loaded in this request, and fetches
			// it only when it is still null.
			if(CulturesDataTable == null)
			{
				DataSet ds = cultures.GetCultures();		
				CulturesDataTable = ds.Tables[0];				
			}
			// Databind a DataTable
			Repeater1.DataSource = CulturesDataTable;
			Repeater1.DataBind();
		}
		
		protected override void Render(System.Web.UI.HtmlTextWriter output)
		{
            // The value is always rendered empty, so OnInit sees a number only on the post back
            // that follows a SetCultureIndex click.
            output.Write(string.Format("<INPUT type=\"hidden\" name=\"{0}_SelectedCultureIndex\" value=\"\">", ClientID));
			base.Render(output);
		}

		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			
			string index = Request.Form[ClientID + "_SelectedCultureIndex"];
			// A missing or non-numeric value leaves the culture as it is.
			if(Functions.IsConvertibleToInt32(index))
			{
				int id = Convert.ToInt32(index);
				if(_ChangeCultureOnlyForCurrentPage) 
				{	
					this.ViewState[ViewStateCultureItem] = id;
					browserCultureInfo = cultures.GetCulture(id);
				}
				else 
				browserCultureInfo = cultures.AssingCulture(id);
			}	
			base.OnInit(e);
		}

		private void InitializeComponent()
		{    
			this.Repeater1.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.Repeater1_ItemDataBound);
			this.Repeater1.ItemCommand += new System.Web.UI.WebControls.RepeaterCommandEventHandler(this.Repeater1_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		// event called after change of culture to any other language
		// use or override it to capture user desires
		private System.Web.UI.WebControls.RepeaterCommandEventHandler customCultureClick = null;
		public System.Web.UI.WebControls.RepeaterCommandEventHandler CustomCultureClick
		{
			set { customCultureClick = value; }
			get { return customCultureClick; }
		}
		
		private void Repeater1_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
		{
			// The item index equals the row index in the bound table, which is the index that
			// GetCulture and AssingCulture take.
			int index = e.Item.ItemIndex;
			if(_ChangeCultureOnlyForCurrentPage) 
			{	
				this.ViewState[ViewStateCultureItem] = index;
				browserCultureInfo = cultures.GetCulture(index);
			}
			else
			browserCultureInfo = cultures.AssingCulture(index);

			if(customCultureClick != null)
				customCultureClick(source,e);

			// Rebinding again runs ItemDataBound, so the newly selected row loses its select
			// button.
			Rebind();
		}

		private void Repeater1_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(browserCultureInfo != null)
			if(Repeater1.DataSource != null)
			{
				int index = e.Item.ItemIndex;
				// Header and footer items have index -1 and are skipped.
				if(index >= 0)
				{
					DataRow cultureRow = ((DataTable)Repeater1.DataSource).Rows[index];
					string key = (string)cultureRow["Name"];

					if(browserCultureInfo.Name == key)
					{
						ImageButton button = e.Item.FindControl("select") as ImageButton;
						button.Visible = false;					
					} else {													
						ImageButton button = e.Item.FindControl("select") as ImageButton;
						button.Attributes.Add("onclick" , "SetCultureIndex('" + ClientID + "_SelectedCultureIndex','" + index + "');");
						e.Item.FindControl("ImageInActive").Visible = false;					
					}
				}								
			}
		}

		private void RegisterJsScripts()
		{
			String clickScript = @"
      <SCRIPT Language=""JavaScript"">
        function SetCultureIndex(controlId,value)
        {
          var Element = document.forms[0].elements[controlId];
          if(Element)
          {
            Element.value = value;          
          }
        }
      </SCRIPT>  
      ";
     		// The fixed key means the script block is registered only once, even when several
     		// instances sit on one page.
     		this.Page.RegisterClientScriptBlock("SetCultureIndex",clickScript);
		}
		
		public bool ChangeCultureOnlyForCurrentPage
		{
			get { return _ChangeCultureOnlyForCurrentPage; }
			set {_ChangeCultureOnlyForCurrentPage = value; }
		}

		// promitne aktualni cultureInfo modulu
		public System.Globalization.CultureInfo CurrentCultureInfo
		{
			get 
			{ 
				// If no culture has been set yet, this falls back to the session culture.
				if(browserCultureInfo == null) 
				browserCultureInfo = CulturesDB.SetCultureInfoFromSession();
				return browserCultureInfo; 
			}

		}
	}
}
