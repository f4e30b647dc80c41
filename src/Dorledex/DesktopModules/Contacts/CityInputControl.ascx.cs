namespace Dorledex.DesktopModules.Contacts
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.ComponentModel;

	using ASPNetPortal;
	using ASPNetPortal.Components.JSObjects;
	using ASPNetPortal.Components.HtmlTags;

	using ASPNetPortal.Components.WebControls;
	using ASPNetPortal.Components.SecuritySystem;

	using Ixleria.Torlafen.Contacts.Common;

	/// <summary>
	///	Specialni UserControl, ktery bude implementovat stahovani json objektu ze sablony, ktera bude takzvane webova sluzba
	/// </summary>
    public abstract class CityInputControl : System.Web.UI.UserControl
    {
		#region Komponenty formu

		public System.Web.UI.WebControls.TextBox ZipCode;
		public System.Web.UI.WebControls.TextBox City;
		protected global::System.Web.UI.WebControls.Label lblZipCode;
		protected global::System.Web.UI.WebControls.CustomValidator ZipCodeCityValidator;
		protected global::System.Web.UI.WebControls.Panel PanelForDiv;
		protected global::System.Web.UI.HtmlControls.HtmlButton showTownsBtn;
		protected global::ASPNetPortal.Components.WebControls.ValidationControl ValidationControlZIPCode;

		#endregion

		#region Konstanty


		#endregion
		#region Promenne
		/// <summary>
		/// Static, so the value is shared by every instance and request in the process, not kept
		/// per page.
		/// </summary>
		protected static bool ScriptForWebServicesGenerated = false;
		#endregion
		
		#region KONSTRUKTOR
		
		#endregion
		#region Metody konstruktoru



		#endregion

        /// <summary>
        /// Resets the shared flag on every load so the script and DIV are produced again for this
        /// request.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
			// Put user code to initialize the page here
			ScriptForWebServicesGenerated = false;
			ValidationControlZIPCode.AttachedLabel = lblZipCode;
			ValidationControlZIPCode.TxtBox = ZipCode;
			ValidationControlZIPCode.ControlToValidate = this.ZipCode.ID;

			// Nastaveni pro okno s prehledem mest
			WindowOpen mod = new WindowOpen(GetModalDialogUrl());

			mod.Height = 400;
			mod.Width = 500;
			mod.DialogEdge = WindowOpenEnumerationTypes.DialogEdge.Sunken;
			mod.ScrollBars = false;
			// The dialog title is URL-encoded because it contains non-ASCII characters.
			mod.RegisterShowModalDialogScript(this.Page, String.Empty,false, Server.UrlEncode("Výběr měst a PSČ") );
        }
        
		// Accesss Methodes
		public short TabIndex
		{ //editovatelny
			get 
			{
				// A missing or unparsable value falls back to 0.
				try
				{
					return Int16.Parse(this.ViewState["TabIndex"].ToString());
				}
				catch
				{
					return 0;
				}
			}
			set { this.ViewState["TabIndex"] = value; }
		}

		public bool Enable
		{ //editovatelny
			get 
			{
				// A missing or unparsable value falls back to enabled.
				try
				{
					return Boolean.Parse(this.ViewState["Enable"].ToString());
				}
				catch
				{
					return true;	// Default je true
				}
			}
			set { this.ViewState["Enable"] = value; }
		}


		#region Metoda pro modalni otevrani dialogu
		
	    private string GetModalDialogUrl()
	    {

			// The client IDs of both text boxes go to the dialog so it can write the chosen city
			// and postal code back into them.
			return  Functions.GetCurrentFullURL + "/DesktopModules/Contacts/ZipCodeModalDialog.aspx?ClientIDCity=" + City.ClientID + "&ClientIDZipCode=" + ZipCode.ClientID;
	    }
		#endregion	// Metoda pro modalni otevrani dialogu

		#region Server validace
		private void ZipCodeCityValidator_ServerValidate(object o, ServerValidateEventArgs e)
		{
			// An empty city is valid; otherwise it needs at least two characters. One character is
			// the only failing case.
			if ( (City.Text=="" ) || ( City.Text != "" && City.Text.Length > 1) )
				e.IsValid = true;
			else
				e.IsValid = false;
		}
		#endregion

		private void registerJS()
		{
			// Braces are doubled because the text is passed through String.Format; {0} becomes the
			// web service root URL.
			string script = 
			// Metoda pro ziskani hodnot po wbe service, predane v jsonu  <RootURL ostroze></RootURL>
			@"
    <script>

//		function saveCurrentValue(source){{
//			source.oldValue = source.value;
//		}}

    function GetValueFromWebService(part,GetCity)
    {{
      var callObj = new Object();
      
      if(GetCity){{
				callObj.funcName = 'ListLocationForZIPCode';      // Name of the remote function.
      }}
      else{{
				callObj.funcName = 'ListLocationForCity';
      }}
      callObj.async = false;         // A Boolean that specifies the type of call
      callObj.timeout = 120;         // Timeout for the method call (seconds)
      
      var WebServiceValidationControlReturnValue = new Array(0);
      var result = document.all['DivBehaviorForWebService'].FriendlyName.callService(callObj,encodeURI(part));

      if(result.error)
      {{
				alert(result.errorDetail.string);
        var faultcode   = result.errorDetail.code;
        var faultstring = result.errorDetail.string;
        var faultsoap   = result.errorDetail.raw;
      }}
      else  // if there was no error
      {{
        WebServiceValidationControlReturnValue = result.value;
      }}  
      return WebServiceValidationControlReturnValue;
    }}

    function WebServiceInitialize()
    {{    
      document.all['DivBehaviorForWebService'].useService('{0}CityZipCode.asmx?WSDL','FriendlyName');      
    }}

    window.attachEvent('onload',WebServiceInitialize);
	</script>
			";
			script = String.Format(script, Functions.GetWebServiceURLRoot);
			// Registered under a fixed key, so the block is added only once per page however many
			// controls call it.
			this.Page.RegisterClientScriptBlock("webServicesScript", script);
		}

		#region OnPreRender
		protected override void OnPreRender(EventArgs e)
		{
			// Behvaior pro webovou sluzbu, je generovano pouze jednou a pouze pokud by kontrol konestoval v dynamickem validator
			if( Context.Items["ScriptForWebServicesGenerated"] == null )
			{
				//*** 001b: Generovani webove sluzby a registrace scriptu
				HtmlGenericControl div = new HtmlGenericControl("DIV");
				div.Attributes.Add("id","DivBehaviorForWebService");
				div.Attributes.Add("class","BehaviorForWebService");	// ClassForClientComponent
				this.PanelForDiv.Controls.Add(div);
				
				// Implementace metody pro ziskani json objektu z webove sluzby
				registerJS();
				// Later instances in the same request skip the DIV and script, since all of them
				// share one DIV with this id.
				Context.Items["ScriptForWebServicesGenerated"] = true;
			}
			//*** 002b: Setting events fo server validator and clientside
			// the ZIP code validator writes the onblur of the box: the lookup goes before its check
			ValidationControlZIPCode.BeforeOnBlur = this.ClientID + "_GetCityOrZipCode(this,true);"; // GetCity
			City.Attributes.Add ("onblur",this.ClientID + "_GetCityOrZipCode(this,false)");


			//*** 004b: Validation
			ZipCodeCityValidator.ClientValidationFunction = this.ClientID + "_validateFields";

			//*** 005b: Tlacitka
			showTownsBtn.Attributes.Add("onclick",this.ClientID + "_showTowns('')");	


			//*** 006b: Setting enable
			City.Enabled = Enable;
			ZipCode.Enabled = Enable;

			ZipCodeCityValidator.Enabled = Enable;
			lblZipCode.Enabled = Enable;
			ZipCodeCityValidator.EnableClientScript = Enable;

			showTownsBtn.Disabled = ! Enable;


			//*** 007b: Nastaveni TabIndexu
			ZipCode.TabIndex       = (short)(TabIndex + 1);
			City.TabIndex          = (short)(TabIndex + 2);
			showTownsBtn.Attributes.Add("TabIndex",(TabIndex+3).ToString());


			base.OnPreRender(e);
		}
		#endregion //OnPreRender

		#region OnInit
		protected override void OnInit(EventArgs e)
		{
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.

			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            // Events for controls
			this.Load += new System.EventHandler(this.Page_Load);
			ZipCodeCityValidator.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.ZipCodeCityValidator_ServerValidate);
		}
		#endregion
	}
}
