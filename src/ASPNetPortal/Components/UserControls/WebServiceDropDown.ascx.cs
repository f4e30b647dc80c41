/*
 * Renders a drop-down list where each change is saved at once through a web service call made from
 * the browser. The list is created on first access as the first child and becomes BaseWebControl,
 * so inherited sizing, style and Load handling act on it. At render time, if the control is
 * visible and enabled, a per-instance script is registered and wired to the list's onchange. That
 * script validates, calls the service synchronously, shows or hides the error label, then calls an
 * optional named client function.
 */
namespace ASPNetPortal.Components.UserControls
{
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI.HtmlControls;
	using System.ComponentModel;

	using MSIEControls;
	using System.Web.UI;
	using ASPNetPortal.Components.WebControls;
	using Dorledex;
	using Functions = Dorledex.Functions; // MSIEControls has a Functions class too

	/// <summary>
	/// Inner markup of the control's tag is parsed into InnerDropDownWebService, so child items
	/// written in the tag land in the list that getter creates.
	/// </summary>
	[
	ParseChildren(true, "InnerDropDownWebService")
	]
	public abstract class WebServiceDropDown : WebServiceBaseControl
	{		
		private DropDownList _DropDownWebService;

		private void Page_Load(object sender, System.EventArgs e)
		{			
		}
	
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Registration and the onchange attribute happen just before the base renders. This
			// way they use the final Visible and Enabled values, and the attribute is written out
			// with the list.
			RegisterJs ();
			base.Render (writer);
		}

		#region Implementovane vlastnosti
		public DropDownList InnerDropDownWebService
		{
			// The list is made on first use, as the first of the control's children (the page parser
			// reads this default property for the control's tag before the control's markup is built).
			get
			{
				if (this.DropDownWebService == null)
				{
					this.DropDownWebService = new DropDownList();
					// A fixed ID under this naming container gives the list a client id of the
					// control's ClientID followed by _DropDownWebService.
					this.DropDownWebService.ID = "DropDownWebService";
					this.Controls.AddAt(0, this.DropDownWebService);
				}
				return this.DropDownWebService;
			}
		}

		protected DropDownList DropDownWebService
		{
			get	{	return this._DropDownWebService;	}
			set { 
				this._DropDownWebService = value; 
				// Assigning through this property keeps BaseWebControl pointing at the same list.
				// Setting the field alone would leave the base class without its control.
				this.BaseWebControl = value;
			}
		}

		public string DataTextField
		{
			// This property and the other data properties dereference the list directly, so the
			// list must already exist through InnerDropDownWebService.
			get	{	return this.DropDownWebService.DataTextField;	}
			set	{	this.DropDownWebService.DataTextField = value;	}
		}

		public string DataValueField
		{
			get	{	return this.DropDownWebService.DataValueField;	}
			set	{	this.DropDownWebService.DataValueField = value;	}
		}

		public object DataSource
		{
			get	{	return this.DropDownWebService.DataSource;	}
			set	{	this.DropDownWebService.DataSource = value;	}
		}
		#endregion

		#region Overrided nebo nove methody
		protected override void SetEnabledState(bool isEnabled)
		{
			base.SetEnabledState (isEnabled);
		}

		private void RegisterJs()
		{
			// When the control is hidden or disabled, no script is registered and the list gets no
			// onchange handler.
			if(this.Visible && this.Enabled)
			{
				// Doubled braces are literal braces for String.Format. {0}, the control's
				// ClientID, prefixes each function so that several instances on one page don't
				// clash. The change handler stops if a function named after the list's id plus
				// _Validator exists and returns false. A thrown error, a service error or a false
				// result shows the service error text. Initialize runs on window load, saves the
				// label's rendered text as the plain error message and binds the WSDL to the
				// behavior element.
				string strJS = @"
					<SCRIPT language=""JavaScript"">
						function {0}_DropDownWebService_OnChange(dropDown)
						{{
						  if( eval( 'typeof( ' + dropDown.id + '_Validator )' ) == 'function' && !eval( dropDown.id + '_Validator()' ) )
						    return;
              var IsStored = {0}_GetValueFromWebService(dropDown);
              if(IsStored == true)
              {{
                {0}_ShowError(dropDown, false, true);
              }}
              else
              {{
                {0}_ShowError(dropDown, true, true);
              }}
              var ClientEvent = '{10}';
              if(ClientEvent.length>0)
              {{
                if(eval(""typeof({10})=='function'""))
                {{
                  eval('{10}(dropDown)');
                }}
              }}
						}}

            function {0}_ShowError(dropDown, isVisible, isWebServiceError)
            {{
              var ErrorLabel = document.all['{8}'];

              if(isVisible == true)
              {{
                if(isWebServiceError)
                {{
                  ErrorLabel.innerHTML = ErrorLabel.WebServiceError;
                }}  
                else
                {{
                  ErrorLabel.innerHTML = ErrorLabel.ErrorMessage; 
                }}
                
                event.returnValue = false;
                event.cancelBubble = true;

                ErrorLabel.style.display = '';
              }}
              else
              {{
                ErrorLabel.style.display = 'none';                
              }}
            }}

            function {0}_GetValueFromWebService(dropDown)
            {{
              var callObj = new Object();
              callObj.funcName = '{2}';      // Name of the remote function.
              callObj.async = false;         // A Boolean that specifies the type of call
              callObj.timeout = 120;         // Timeout for the method call (seconds)
              var WebServiceReturnValue = false;
              
              var result = null;
              try
              {{
                var SelectedIndex = dropDown.selectedIndex;
                var SelectedValue = dropDown.options[SelectedIndex].value;
                var SelectedText = dropDown.options[SelectedIndex].text;
                result = document.all['{3}'].{4}.callService(callObj,encodeURI('{6}'),encodeURI(SelectedValue),encodeURI(SelectedText));
              }}
              catch(Exception)  
              {{
                return false;
              }}
            
              if(result.error)
              {{
                var faultcode   = result.errorDetail.code;
                var faultstring = result.errorDetail.string;
                var faultsoap   = result.errorDetail.raw;
              }}
              else  // if there was no error
              {{
                WebServiceReturnValue = result.value;
              }}  
              return WebServiceReturnValue;
            }}
            
            function {0}_Initialize()
            {{
              var ErrorLabel = document.all['{8}'];
              ErrorLabel.ErrorMessage = ErrorLabel.innerHTML;
              ErrorLabel.WebServiceError = '{9}';
              //try
              {{
                {3}.useService('{5}','{4}');
              }}
              /*catch(Exception)
              {{
              }}*/
            }}
            
            window.attachEvent('onload',{0}_Initialize);
					</SCRIPT>  					
			  ";				
				
        // The key includes ClientID, so each instance registers once. {2} is the function name,
        // {3} the behavior element id, {4} the service name used by useService and callService,
        // {5} the WSDL address, {6} the parameter id, {8} the label id, {9} the service error text
        // and {10} the client function name. The three free-text strings are escaped for
        // JavaScript literals.
        Page.RegisterStartupScript(
          "WebServiceDropDown_"+this.ClientID,
          String.Format(
				  strJS, 
				  this.ClientID,
				  this.DropDownWebService.ClientID, 
				  this.WebServiceFunctionName,
				  this.DivBehaviorForWebService.ClientID,
				  this.ClientID+"_FriendlyName",				  
				  this.WebServiceUrl,
				  Functions.RepairInvalidCharactersInJSStrings(WebServiceParamUniqueId),
				  Required.ToString().ToLower(),
				  this.LabelErrorMessage.ClientID,
				  Functions.RepairInvalidCharactersInJSStrings(WebServiceErrorMessage),
				  Functions.RepairInvalidCharactersInJSStrings(OnClientChange)
          ));
    
        // Passes the select element itself, which the script reads for its id and selected option.
        this.DropDownWebService.Attributes["onchange"]=this.ClientID+"_DropDownWebService_OnChange(this);";				
		  }
		}
		#endregion

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// InitializeComponent here attaches this class's empty Page_Load, then base.OnInit
			// attaches the base Page_Load, so both run on Load.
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
