using System;
using System.Collections;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data;
using Coral.Components;
namespace ASPNetPortal.Admin
{
	/// <summary>
	/// Editor field for a page or module link: the text box shows the title, hidden fields keep the
	/// id, the address and a "chosen" flag that the pop-up site map fills in.
	/// </summary>
	public abstract class ModuleChooser : PortalModuleControl
	{
		protected System.Web.UI.WebControls.TextBox TextBoxTab;
		protected HtmlAnchor AnchorSiteMap;
		protected RequiredFieldValidator RequiedFieldValidatorUrl;
		protected HtmlInputHidden HiddenTabId;
		protected HtmlInputHidden HiddenTabUrl;
		protected HtmlInputHidden HiddenChangeDone;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			// ReturnPageName is concatenated as "True" or "False". The value is read at Load, so a
			// later change does not reach this link.
			AnchorSiteMap.HRef = "javascript:__GetModuleURLFromSiteMap('" + TextBoxTab.ClientID + "','" + HiddenTabId.ClientID + "','" + HiddenTabUrl.ClientID + "','" + HiddenChangeDone.ClientID + "','" + ReturnPageName + "')";
		}

		/// <summary>
		/// Returns -1 when keyWord is absent (case-sensitive, first match). Otherwise returns the
		/// number formed by the digits after keyWord and one separator character, up to the first
		/// non-digit or the end.
		/// </summary>
		private int GetKeyValue(string keyWord,string where)
		{
			ArrayList digits = new ArrayList();
			int index = where.IndexOf(keyWord);
			int val = -1;
			bool convOk = true;

			if(index != -1)
			{
				// Starts at 0, so a keyword followed by no digits yields 0, not -1.
				val ++;
				// Skips the separator character, e.g. the "=" in "tabId=".
				index += keyWord.Length + 1;
				string currentDigit = "";
				while(convOk)
				{
					currentDigit = where.Substring(index,1);

					try
					{
						digits.Add(int.Parse(currentDigit));
						index++;
						if(index >= where.Length)
						{
							break;
						}
					}
					catch
					{
						convOk = false;
					}
				}

				int cnt = digits.Count;
				int factor;
				int k;

				// The first digit is weighted 10^(count-1): "tabId=305&" gives 3*100 + 0*10 + 5 =
				// 305.
				foreach(object item in digits)
				{
					factor = 1;
					for(k = 1; k < cnt; k++)
						factor *= 10;

					val += int.Parse(item.ToString())*factor;
					cnt--;
				}

			}
			return val;
		}

		#region Generated Code and Properties
		/// <summary>
		/// Gets or sets the ModuleChooser's ReadOnly property.
		/// </summary>
		public bool ReadOnly
		{
			get
			{
				return TextBoxTab.ReadOnly;
			}
			set
			{
				TextBoxTab.ReadOnly = value;
			}
		}
		
		/// <summary>
		/// Gets the ModuleChooser's ChooseDone property.
		/// </summary>
		public String ChooseDone 
		{
			get
			{
				return HiddenChangeDone.Value;
			} 
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's text value.
		/// </summary>
		public string Value
		{
			get 
			{
				bool chooseDone = false;

				try
				{
					// An empty or non-numeric flag counts as not chosen.
					chooseDone = (int.Parse(HiddenChangeDone.Value) == 1);
				}
				catch(Exception)
				{
				}

				// Flag 1 means a link was picked or recognized, so the hidden address wins over
				// the displayed title.
				if(chooseDone)
					return this.UrlAdressWithMenu;
				else
					return this.Text;
			}
			set 
			{
				// ModuleId is tested before tabId, so an address holding both is a module link.
				// HiddenTabId then holds the module id.
				int modId = GetKeyValue("ModuleId",value);
				
				if(modId != -1)
				{
					AdminDB ad = new AdminDB();
					DataSet ds = ad.GetModule(modId);
					// Expects a row in Tables[1], and in Tables[0] when the title is blank.
					DataTable dt = ds.Tables[1];

					this.Text = dt.Rows[0]["ModuleTitle"].ToString();
					if(this.Text.Trim().Length == 0)
					{
						dt = ds.Tables[0];
						this.Text = "(" + dt.Rows[0]["friendlyName"].ToString() + ")";
					}

					this.HiddenTabId.Value = modId.ToString();
					this.HiddenChangeDone.Value = "1";
					this.HiddenTabUrl.Value = value;
				}
				else
				{

					int tabId = GetKeyValue("tabId",value);

					this.HiddenTabId.Value = tabId.ToString();
					// Unrecognized text is kept as typed, with no address and flag 0.
					if(tabId == -1)
					{
						this.Text = value;
						this.HiddenTabUrl.Value = "";
						this.HiddenChangeDone.Value = "0";
					}
					else
					{
						this.Text = Functions.GetTabTitle(tabId);
						this.HiddenTabUrl.Value = value;
						this.HiddenChangeDone.Value = "1";
					}
			

				}

			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's showSelector property.
		/// </summary>
		public bool ShowSelector
		{
			get 
			{
				try
				{
					// A missing key makes ToString throw, which is caught and gives false.
					return bool.Parse(ViewState["showSelector"].ToString());
				}
				catch(Exception)
				{
					return false;
				}
			}
			set 
			{
				ViewState["showSelector"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's showSiteMapModules property.
		/// </summary>
		public bool ShowSiteMapModules
		{
			get 
			{
				try
				{
					return bool.Parse(ViewState["showSiteMapModules"].ToString());
				}
				catch(Exception)
				{
					return false;
				}
			}
			set 
			{
				ViewState["showSiteMapModules"] = value;
			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's enableTabNodes property.
		/// </summary>
		public bool EnableTabNodes
		{
			get 
			{
				try
				{
					return bool.Parse(ViewState["enableTabNodes"].ToString());
				}
				catch(Exception)
				{
					// Unlike the other flags, this one defaults to true when unset.
					return true;
				}
			}
			set 
			{
				ViewState["enableTabNodes"] = value;
			}
		}


		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
			// Runs at PreRender so property values set during Load and events reach the script.
			RegisterJSScript();
		}

		private void RegisterJSScript()
		{
			// Any keystroke clears the flag, so the Value getter returns the typed text instead of
			// the stale address.
			this.TextBoxTab.Attributes.Add("onkeydown","document.all['" + HiddenChangeDone.ClientID + "'].value=0");

			PortalSettings pS = (PortalSettings)(HttpContext.Current.Items["PortalSettings"]);
			string TabId = Request["tabId"];

			if(pS.ActiveTab != null)
				TabId = "" + pS.ActiveTab.TabId;

			// Doubled braces are literal braces for string.Format. The window name comes from the
			// text box, so each chooser reuses its own pop-up.
			string openModuleScript = @"
      <SCRIPT Language=""JavaScript"">  
        function __GetModuleURLFromSiteMap(textBoxElementId,hiddenElementId,hiddenUrl,hiddenChange, returnPageName)
        {{
//					alert(document.all[hiddenChange].value);
          var ModuleUrlTextBox = document.forms[0].elements[textBoxElementId];
          var SiteMapWindow = window.open('{0}/Admin/ModuleChooserFromSiteMap.aspx?ShowSelector={2}&ShowSiteMapModules={3}&EnableTabNodes={4}&ExcludeMids={1}&hiddenID='+hiddenElementId+'&hiddenChange='+hiddenChange+'&hiddenElementUrl='+hiddenUrl+'&textBoxId='+textBoxElementId+'&ReturnPageName=' + returnPageName + '','x' + textBoxElementId,'channelmode=0,directories=0,fullscreen=0,height=550,width=520,location=0,menubar=0,resizable=0,scrollbars=1,status=0,titlebar=0,toolbar=0',true);
        }}
      </SCRIPT>
      ";

			// The block is registered under one key, so with several choosers on a page only the
			// first one's flags are written into the script.
			this.Page.RegisterClientScriptBlock("ModuleURLFromSiteMap",string.Format(openModuleScript,Functions.GetCurrentFullURL,this.ExcludeMids,this.ShowSelector.ToString(),this.ShowSiteMapModules.ToString(),this.EnableTabNodes.ToString()));
		}

		private string excludeMids;
		/// <summary>
		/// Gets or sets the ModuleChooser's excludeMids property.
		/// </summary>
		public string ExcludeMids
		{
			get 
			{
				return excludeMids;
			}
			set 
			{
				excludeMids = value;
			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's Text property.
		/// </summary>
		public string Text
		{
			get
			{
				return TextBoxTab.Text;
			}
			set
			{
				TextBoxTab.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's IsURLRequied property.
		/// </summary>
		public bool IsURLRequied
		{
			get
			{
				return RequiedFieldValidatorUrl.Visible;
			}
			set
			{
				RequiedFieldValidatorUrl.Visible = value;
			}
		}


		/// <summary>
		/// Gets or sets the ModuleChooser's CssClass property.
		/// </summary>
		public string CssClass
		{
			get
			{
				return TextBoxTab.CssClass;
			}
			set
			{
				TextBoxTab.CssClass = value;
			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's Width property.
		/// </summary>
		public Unit Width
		{
			get
			{
				return TextBoxTab.Width;
			}
			set
			{
				TextBoxTab.Width = value;
			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's UrlAdressWithMenu property.
		/// </summary>
		public string UrlAdressWithMenu
		{
			get
			{
				return this.HiddenTabUrl.Value;
			}
			set
			{
				HiddenTabUrl.Value = value;
			}
		}
        /// <summary>
        /// Gets or sets the ModuleChooser's ReturnPageName property.
        /// </summary>
        public bool ReturnPageName
        {
            get
            {
                // Defaults to true when never set.
                if (ViewState["ReturnPageName"] == null)
                    return true;
                return (bool)ViewState["ReturnPageName"];
            }
            set
            {
                ViewState["ReturnPageName"] = value;
            }
        }
		/// <summary>
		/// Gets or sets the ModuleChooser's ChoosedTabId property.
		/// </summary>
		public int ChoosedTabId
		{
			get
			{
				try
				{
					// Gives -1 when the field is empty or non-numeric. After a module link it
					// holds the module id, not a tab id.
					return int.Parse(this.HiddenTabId.Value);
				}
				catch(Exception)
				{
					return -1;
				}
			}
			set
			{
				HiddenTabId.Value = value.ToString();
			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's Columns property.
		/// </summary>
		public int Columns
		{
			get
			{
				return TextBoxTab.Columns;
			}
			set
			{
				TextBoxTab.Columns = value;
			}
		}
		/// <summary>
		/// Gets the ModuleChooser's TextBoxClientID property.
		/// </summary>
		public string TextBoxClientID
		{
			get
			{
				return TextBoxTab.ClientID;
			}
		}

		/// <summary>
		/// Gets or sets the ModuleChooser's MaxLength property.
		/// </summary>
		public int MaxLength
		{
			get
			{
				return TextBoxTab.MaxLength;
			}
			set
			{
				TextBoxTab.MaxLength = value;
			}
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
			base.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#endregion
}
}
