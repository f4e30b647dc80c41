/*
 * Renders an address block with street, ZIP code, city and country, plus browser scripts that look
 * up matching towns through a CityZipCode web service and a modal town picker. Page_Load fills the
 * country list on the first request, points the ZIP format validator at the ZIP box and reads the
 * licence flags. OnPreRender emits the shared service DIV and script once per request and
 * registers per-instance scripts keyed by ClientID. It also applies the Enable, SimpleMode and
 * TabIndex settings to the child controls. When isCRMStart is set, the lookup scripts and the town
 * button are left out.
 */
#region Using Directives
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.Services;

using Contacts.PublicEntities;
#endregion

namespace Dorledex.DesktopModules.Contacts
{
	/// <summary>
	///		Address input control with street, zip code, city and country.
	/// </summary>
	public abstract class AddressImputControl : System.Web.UI.UserControl
	{
    #region VARIABLES

    /// <summary>
    /// Static, so the flag is shared by every instance in the app domain. OnPreRender keeps a
    /// per-request marker in Context.Items, so the first instance of each request adds the
    /// service DIV and the script, and later instances on the same page skip them.
    /// </summary>
    protected static bool ScriptForWebServicesGenerated = false;
    protected System.Web.UI.WebControls.Label lblCountry;
    protected System.Web.UI.WebControls.Label lblZipCode;
    protected System.Web.UI.WebControls.Label lblStreet;
    protected System.Web.UI.WebControls.CustomValidator ZipCodeCityValidator;
    protected System.Web.UI.WebControls.Panel PanelForDiv;
    public System.Web.UI.WebControls.TextBox Street;
    public System.Web.UI.WebControls.TextBox ZipCode;
    public System.Web.UI.WebControls.TextBox City;
    public System.Web.UI.WebControls.DropDownList CountryDropDown;
    protected System.Web.UI.HtmlControls.HtmlButton showTownsBtn;
    protected ASPNetPortal.Components.WebControls.ValidationControl ValidationControlZIPCode;
    /// <summary>
    /// Set in Page_Load from the current licence. When true, OnPreRender skips the lookup scripts
    /// and hides the town button.
    /// </summary>
    bool isCRMStart = false;

    #endregion

    #region PROPERTIES

    /// <summary>
    /// Kept in ViewState; a missing or unparsable value reads as 0. OnPreRender gives the street,
    /// ZIP, city, town button and country boxes TabIndex through TabIndex+4.
    /// </summary>
    public short TabIndex   
    {
      get
      {
        try
        {
        return Int16.Parse(ViewState["TabIndex"].ToString());
        }
        catch
        {
          return 0;
        }
      }
      set { ViewState["TabIndex"] = value; }
    }

    /// <summary>
    /// Reads as true when unset or unparsable, so the fields are enabled by default.
    /// </summary>
    public bool Enable  
    {
      get
      {
        try
        {
          return Boolean.Parse(ViewState["Enable"].ToString());
        }
        catch
        {
          return true;
        }
      }
      set { ViewState["Enable"] = value; }
    }

    /// <summary>
    /// Reads as false when unset. SimpleMode hides the street and ZIP boxes and generates city-only
    /// scripts.
    /// </summary>
    public bool SimpleMode  
    {
      get
      {
        try
        {
          return Boolean.Parse(ViewState["SimpleMode"].ToString());
        }
        catch
        {
          return false;
        }      
      }
      set { ViewState["SimpleMode"] = value; }
    }

    #endregion

    #region PAGE INITIALISATION

    private string GetModalDialogUrl()
    {
      // Passes the client IDs of this instance's city, ZIP and country controls as query
      // parameters to the ZIP code dialog page.
      return Functions.GetCurrentFullURL   +
        "/DesktopModules/Contacts/ZipCodeModalDialog.aspx?ClientIDCity=" + City.ClientID + 
        "&ClientIDZipCode=" + ZipCode.ClientID + 
        "&ClientIDCountry=" + CountryDropDown.ClientID;
    }

    private void ZipCodeCityValidator_ServerValidate(object o, System.Web.UI.WebControls.ServerValidateEventArgs e)
    {  
      // Valid only when street, ZIP and city are all empty or all filled. For example, a street
      // and city with an empty ZIP fail.
      e.IsValid =  (((ZipCode.Text == "") && (City.Text == "") && (Street.Text == "")) || ((ZipCode.Text != "") && (City.Text != "") && (Street.Text != "")));
		}
		
		private void registerJS()
		{
      // Braces are doubled because the text passes through string.Format, where only {0} is
      // replaced with the web-service root URL. The lookup makes a synchronous call on the element
      // DivBehaviorForWebService, so that DIV must be on the page. On error it alerts the fault
      // text and returns an empty array.
      string script = @"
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
      var result = document.getElementById('DivBehaviorForWebService').FriendlyName.callService(callObj,encodeURI(part));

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
      document.getElementById('DivBehaviorForWebService').useService('{0}CityZipCode.asmx?WSDL','FriendlyName');      
    }}

    window.attachEvent('onload',WebServiceInitialize);
	</script>
			";
			script = string.Format(script,Functions.GetWebServiceURLRoot);
			// The fixed key means the page keeps one copy of this script, however many instances
			// register it.
			Page.RegisterClientScriptBlock("webServicesScript", script);
		}
    
    /// <summary>
    /// Registers the client-side validation function for the address fields.
    /// </summary>
    private void Register_validateFields()
    {		
			// The function name is prefixed with ClientID, so each instance on a page gets its own
			// validation function.
			string script = @"
      <script language=javascript>
        function " + ClientID + @"_validateFields(source, arguments){";
      // Outside SimpleMode, the client check mirrors the server rule: all three boxes empty or all
      // three filled.
      if (!SimpleMode)
        script +="var ZipCode = document.getElementById('" + ZipCode.ClientID + "');";
      script +=@"var Street = document.getElementById('" + Street.ClientID + @"');
		      var City = document.getElementById('" + City.ClientID + "');";
			if (!SimpleMode)
				script +="arguments.IsValid = (((ZipCode.value=='') && (City.value=='') && (Street.value=='')) || ((ZipCode.value!='') && (City.value!='') && (Street.value!='')));";
			else
				script +="arguments.IsValid = ((" +
          " (City.value=='') ) || (" +
          " (City.value!='') ));";

			// saveCurrentValue stores a box's value in oldValue, and the lookup compares against
			// it to skip unchanged input.
			script +=@" }

        function saveCurrentValue(source){
			    source.oldValue = source.value; 
		    }

      </script>
      ";
      
      Page.RegisterClientScriptBlock(ClientID+"_validateFields", script);
    }

    private void Register_showTowns()
    {
      // Copies the dialog result into the fields: ret[0] is the city, ret[1] the ZIP (not written
      // in SimpleMode) and ret[2] the country id.
      string script = @"
        <script language=javascript>        
        function " + ClientID + @"_showTowns(additionalParam){
		      var ret = _OpenNewDialog(additionalParam);
      		
		      if(ret){";
      if (!SimpleMode)
	      script +="document.getElementById('" + ZipCode.ClientID + "').value=ret[1];";

	      script +="document.getElementById('" + City.ClientID + @"').value = ret[0];

            var Country = document.getElementById('" + CountryDropDown.ClientID + @"');
            UpdateCountry(ret[2], Country);			
		      }
	      }
      </script>
      ";
			
      Page.RegisterClientScriptBlock(ClientID+"_showTowns", script);
    }

    private void Register_Block()
    {
      // UpdateCountry selects the option whose value equals the given id and leaves the list
      // untouched when the id is null.
      string script= @"
        <script language=""javascript"">
        <!--

            function UpdateCountry(newId, countryObject) {
	  	        if (newId != null) {
					        var countryLen = countryObject.options.length;
					        var i = 0;
        					
					        for (i = 0; i< countryLen; i++) {
					          if (newId == countryObject.options[i].value) {
						          countryObject.options[i].selected = true;
					          }
				        }
			        }
            }
            	  
	          function " + ClientID + @"_GetCityOrZipCode(source,GetCity)
            {			
              var City = document.getElementById('" + City.ClientID + "');";
      if (!SimpleMode)
        script +="var ZipCode = document.getElementById('" + ZipCode.ClientID + "');";
      script +="var Country = document.getElementById('" + CountryDropDown.ClientID + @"');

              var part = source.value;  
              var countryId;
              ";
        
      // In SimpleMode the lookup runs only when the text is non-empty and differs from oldValue.
      // No result does nothing, one result fills the city and country, and more results open the
      // picker with "&filter=<text>&GetCity=<flag>" URL-encoded.
      if (SimpleMode)
				script +=@" 
        if( (part.length>0) && (part!=source.oldValue))
        {
          var ArrayOfValues = GetValueFromWebService(part,GetCity);													
          switch(ArrayOfValues.length)
          {
            case 0:
              break;
            case 1:
              City.value = ArrayOfValues[0][0];						
             
        						
              UpdateCountry(ArrayOfValues[0][2], Country);
        							
              break;
        						
            default:
              " + ClientID + @"_showTowns('%26filter%3d'+part+'%26GetCity%3d'+GetCity);
              
              break;
          }
        }";
			else
			{	
				// GetCity is true when called from the ZIP box. In that case the first space in
				// the typed text is removed. The lookup runs only while the other box is empty;
				// for example, leaving the ZIP box with the city already filled does nothing.
				// After the picker opens, oldValue is updated and focus returns to the source box.
				script +=@" if(GetCity)
        {
          part = part.replace("" "","""");
        }   
        var secondValue;
        if(GetCity)
        {
          secondValue = City.value;
        }
        else
        {
          secondValue = ZipCode.value;
        }
        if((secondValue.length==0) && (part.length>0) && (part!=source.oldValue))
        {
          var ArrayOfValues = GetValueFromWebService(part,GetCity);													
          switch(ArrayOfValues.length)
          {
            case 0:
              break;
            case 1:
              City.value = ArrayOfValues[0][0];						
              ZipCode.value = ArrayOfValues[0][1];
        						
              UpdateCountry(ArrayOfValues[0][2], Country);
        							
              break;
        						
            default:
              " + ClientID + @"_showTowns('%26filter%3d'+part+'%26GetCity%3d'+GetCity);
              if(GetCity)
              {
                City.oldValue=City.value;
                City.focus();
              }
              else
              {
                ZipCode.oldValue=ZipCode.value;
                ZipCode.focus();
              }
              break;
          }
        }";
			}
        script +=@" }

        -->
        </script>
        ";
        

      Page.RegisterClientScriptBlock(ClientID+"_Block", script);
    }

    #endregion

    #region FORM INITIALIZATION

    private void FillCountryDropDown()
    {
			// Only the NullableBool.True set is loaded. The "id_country" values become option
			// values, which UpdateCountry matches against the looked-up country id.
			object countryDataSource = CountryServices.GetCountries(NullableBool.True);
			
			CountryDropDown.DataTextField =	"name";
			CountryDropDown.DataValueField ="id_country";		

			CountryDropDown.DataSource = countryDataSource;
      CountryDropDown.DataBind();
    }
    #endregion

    #region OVERRIDDEN METHODS
    
    private void Page_Load(object sender, System.EventArgs e)
    {
      // Resets the static flag each request.
      ScriptForWebServicesGenerated=false;
			// The list is bound only on the first request; on postbacks it is restored from view
			// state. ChooseCR runs after binding, so it receives the filled list.
			if(! IsPostBack)
			{
        FillCountryDropDown();
        
        CountryServices.ChooseCR(CountryDropDown);
      }

      // These assignments run on every request, not only the first.
      ValidationControlZIPCode.AttachedLabel =  lblZipCode;
      ValidationControlZIPCode.TxtBox = ZipCode;
      ValidationControlZIPCode.ControlToValidate = ZipCode.ID;

      isCRMStart = Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3Start;
      // Either licence flag being set counts as isCRMStart.
      isCRMStart = isCRMStart || 
        Talteria.CRM.Core.Licensing.License.CurrentLicence.IsCRMS3StartRegistered;

      if (!isCRMStart)
      {
        // The modal dialog script, sized 500 by 400 with no scroll bars, is registered only when
        // isCRMStart is false.
        ASPNetPortal.Components.JSObjects.WindowOpen wo = new ASPNetPortal.Components.JSObjects.WindowOpen(this.GetModalDialogUrl());
				wo.Height = 400;
				wo.Width = 500;
				wo.DialogEdge=ASPNetPortal.Components.JSObjects.WindowOpenEnumerationTypes.DialogEdge.Sunken;
				wo.ScrollBars=false;
				wo.RegisterShowModalDialogScript(Page,"",false,Server.UrlEncode(_.__["CONTACTS_AddressInputControl_ShowModalDialog"]));
      }
		}
					
		protected override void OnPreRender(System.EventArgs e)
		{
      // Context.Items lasts for one request, so only the first instance that renders adds the
      // service DIV and script; later instances on the same page skip both.
      if (Context.Items["AddressImputControl.ScriptForWebServicesGenerated"] == null)
      {
        HtmlGenericControl div = new HtmlGenericControl("DIV");
        div.Attributes.Add("id","DivBehaviorForWebService");
        div.Attributes.Add("class","BehaviorForWebService");
        PanelForDiv.Controls.Add(div);
        registerJS();
        Context.Items["AddressImputControl.ScriptForWebServicesGenerated"] = true;
        ScriptForWebServicesGenerated=true;
      } 

      Register_validateFields();

      if (!isCRMStart)
      {
        Register_showTowns();
        Register_Block();
        if (SimpleMode)
        {
       		// SimpleMode hooks only the city box, with GetCity false, so the lookup searches by
       		// city.
       		City.Attributes.Add("onblur",ClientID+"_GetCityOrZipCode(this,false)");
        }
        else
        {
          // the ZIP code validator writes the onblur of the box: the lookup goes before its check
          ValidationControlZIPCode.BeforeOnBlur = ClientID+"_GetCityOrZipCode(this,true);";
          City.Attributes.Add("onblur",ClientID+"_GetCityOrZipCode(this,false)");
        }
      } 
      else
      {
        // Without the lookup scripts, the city box is set to a fixed width of 155.
        City.Width = new Unit(155);
      }

      // The empty argument opens the picker without a filter parameter.
      showTownsBtn.Attributes.Add("onclick",	""+ClientID+"_showTowns('')");
			ZipCodeCityValidator.ClientValidationFunction = ClientID + "_validateFields";
			ZipCode.Enabled = Enable;
    	Street.Enabled = Enable;
			ZipCodeCityValidator.Enabled = Enable;
			lblZipCode.Enabled = Enable;
			lblStreet.Enabled = Enable;
			ZipCodeCityValidator.EnableClientScript = Enable;
			City.Enabled = Enable;
			CountryDropDown.Enabled = Enable;
			lblCountry.Enabled = Enable;
			showTownsBtn.Disabled = !Enable;

			ZipCode.Visible = !SimpleMode;
			Street.Visible = !SimpleMode;
			ZipCodeCityValidator.Visible = !SimpleMode;
			lblStreet.Visible = !SimpleMode;
			ZipCodeCityValidator.Visible = !SimpleMode;

			// The tab order runs street, ZIP, city, town button, country; for example, TabIndex 10
			// gives 10 through 14. The button is an HtmlButton, so its index is set as an
			// attribute.
			Street.TabIndex = TabIndex;
			ZipCode.TabIndex = (short) (TabIndex + 1);
			City.TabIndex = (short) (TabIndex + 2);
			showTownsBtn.Attributes.Add("TabIndex",(TabIndex + 3).ToString());
			CountryDropDown.TabIndex = (short) (TabIndex + 4);
						
			lblStreet.Text = _.__["CONTACTS_AddressInputControl_Street"];
			lblCountry.Text = _.__["CONTACTS_AddressInputControl_Country"];
			ZipCodeCityValidator.ErrorMessage = "<br>" + _.__["CONTACTS_AddressInputControl_FillAddress"];
      ValidationControlZIPCode.ErrorMessage = _.__["CONTACTS_AddressInputControl_ZipCodeFormatIsIncorrect"];
			// In SimpleMode, a width of 180 replaces the 155 set earlier in the isCRMStart branch.
			if (SimpleMode)
			{
			  lblZipCode.Text = _.__["CONTACTS_AddressInputControl_ZipCodeSimple"];
        City.Width = 180;
			}
			else
			  lblZipCode.Text = _.__["CONTACTS_AddressInputControl_ZipCode"];
			showTownsBtn.Attributes.Add("title",_.__["CONTACTS_AddressInputControl_ShowTownsBtn"]);

      showTownsBtn.Visible = !isCRMStart;

      base.OnPreRender(e);
		}

    protected override void OnInit(EventArgs e)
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
			this.ZipCodeCityValidator.ServerValidate += new System.Web.UI.WebControls.ServerValidateEventHandler(this.ZipCodeCityValidator_ServerValidate);
		}
		#endregion
	}
}
