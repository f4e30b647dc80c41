/*
 * Adds a server-side validator that checks one or more form fields by calling a SOAP web service
 * from the browser. Nested parameter tags are parsed into a collection and turned into child
 * controls. In OnPreRender each parameter is resolved to its WebControl, and that control's client
 * value feeds a generated call-argument string. That string and the behavior div id are spliced
 * into per-instance JavaScript registered with the page. Render then emits that div, on which the
 * script calls useService and callService, plus an optional hidden info span. OnPreRender must run
 * before Render because Render reads the div id it assigns.
 */
using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>
	/// ParseChildren(false) together with the builder makes inner parameter tags arrive as parsed
	/// sub-objects in AddParsedSubObject instead of being read as properties.
	/// </summary>
	[
		ToolboxData("<{0}:WebServiceValidationControl runat=server></{0}:WebServiceValidationControl>"),
		ControlBuilder(typeof(WebServiceValidationControlBuilder)),
		ParseChildren(false)
	]
	public class WebServiceValidationControl : CustomValidator
	{
		/// <summary>
		/// Filled while the page markup is parsed; CheckEnteredProperties throws if it is still
		/// empty at OnPreRender.
		/// </summary>
		private WebServiceValidationControlParametersCollection _Parameters=new WebServiceValidationControlParametersCollection();
		private string _WebServiceURL=null;
		private string _WebServiceFunctionName=null;
		/// <summary>
		/// These two names are derived from ClientID in OnPreRender and are null until then, so
		/// script generation and Render both depend on that step having run.
		/// </summary>
		private string _WebServiceControlBehaviorTagId=null;
		private string _WebServiceControlFrendlyName=null;
		private string _WebServiceControlText=null;
		/// <summary>
		/// Defaults to true: a negative service answer then still passes validation and only
		/// reveals the SPAN_INFO_ element; set it to false to make such an answer fail validation.
		/// </summary>
		private bool   _IsValidOnError=true;

		public WebServiceValidationControlParametersCollection Parameters
		{
			get {  return _Parameters;  }
		}

		protected override void AddParsedSubObject(Object obj)
		{
			// Only parameter objects are kept; literals and any other sub-objects are dropped
			// without error.
			if(obj as  WebServiceValidationControlParameter!=null)
			{
				_Parameters.Add(obj);
			}
		}

		protected override void CreateChildControls()
		{
			IEnumerator ParametersEnumartor=_Parameters.GetEnumerator();
			while(ParametersEnumartor.MoveNext())
			{
				// Adding each parameter as a child puts it in the control tree; Render forces this
				// through EnsureChildControls.
				Controls.Add((WebServiceValidationControlParameter)ParametersEnumartor.Current);
			}
		}

		public string TextOfError
		{
			get {  return  _WebServiceControlText;  }
			set {  _WebServiceControlText=value;  }
		}

		public bool IsValidOnError
		{
			get {  return  _IsValidOnError;  }
			set {  _IsValidOnError=value;  }
		}

		public string WebServiceURL
		{
			get {  return  _WebServiceURL;  }
			set 
			{  
				_WebServiceURL=value;
				if(_WebServiceURL!=null)
				{
					if(_WebServiceURL.IndexOf("http://")+_WebServiceURL.IndexOf("https://")==-2)
					{
						_WebServiceURL=Dorledex.Functions.GetWebServiceURLRoot+_WebServiceURL;

						// The test ignores case, so "Check.asmx?wsdl" is kept as is while
						// "Check.asmx" becomes "Check.asmx?WSDL"; absolute URLs get this suffix
						// later in CheckEnteredProperties.
						if(_WebServiceURL.ToLower().EndsWith("?wsdl")==false)
						{
							_WebServiceURL+="?WSDL";
						}
					}
				}
			}
		}

		public string WebServiceFunctionName
		{
			get {  return  _WebServiceFunctionName;  }
			set {  _WebServiceFunctionName=value;   }
		}

		/// <summary>
		/// ParametersForCallService is a comma-led list of encodeURI(GetValueFromFormElement('id'))
		/// calls built in OnPreRender; it is pasted both as extra callService arguments and,
		/// quoted, as input to the state helper.
		/// </summary>
		private void RegisterJSScript(string ParametersForCallService)
		{
			string  JScript="";
			JScript+= "\n<script language=\"JavaScript\">\n";
			// The function name includes ClientID so several validators on one page don't clash;
			// OnPreRender points ClientValidationFunction at it.
			JScript+= "function __WebServiceValidate_"+ClientID+"(source, arguments)\n";
			JScript+= "{\n";
			JScript+= " var IsValidOnError = "+_IsValidOnError.ToString().ToLower()+";\n";
			JScript+= " if(IsValidOnError==true)\n";
			JScript+= " {\n";
			JScript+= "  document.all['SPAN_INFO_"+ClientID+"'].style.display = 'none';\n";
			JScript+= " }\n";
			// If the joined field values still equal the snapshot taken at onload, the service is
			// not called and arguments.IsValid is left as it came in.
			JScript+= " if(WebServiceControlStateValue_"+ClientID+" == _WebServiceValidator_GetStateValueFromValidatedFields(\""+ParametersForCallService+"\"))\n";
			JScript+= " {\n";
			JScript+= "   return;\n";
			JScript+= " }\n";
			JScript+= " document.body.style.cursor='wait';\n";
			JScript+= " var WebServiceValue = GetValueFromWebService_"+ClientID+"();\n";
			// A null result or true counts as valid; with IsValidOnError any other value also
			// passes but shows the info span.
			JScript+= " if((WebServiceValue==null) || (WebServiceValue==true))\n";
			JScript+= " {\n";
			JScript+= "  arguments.IsValid = true;\n";
			JScript+= " }\n";
			JScript+= " else\n";
			JScript+= " {\n";
			JScript+= "  arguments.IsValid = false;\n";
			JScript+= "  if(IsValidOnError==true)\n";
			JScript+= "  {\n";
			JScript+= "    arguments.IsValid = true;\n";
			JScript+= "    document.all['SPAN_INFO_"+ClientID+"'].style.display = '';\n";
			JScript+= "  }\n";
			JScript+= " }\n";
			JScript+= " document.body.style.cursor='default';\n";
			JScript+= "}\n";
			JScript+= "function GetValueFromWebService_"+ClientID+"()\n";
			JScript+= "{\n";
			JScript+= " var callObj = new Object();\n";
			JScript+= " callObj.funcName = '"+_WebServiceFunctionName+"';      // Name of the remote function.\n";
			// The call is synchronous, so validation blocks until the answer arrives, with the
			// wait cursor shown meanwhile.
			JScript+= " callObj.async = false;         // A Boolean that specifies the type of call\n";
			JScript+= " callObj.timeout = 120;         // Timeout for the method call (seconds)\n";
			// Stays true when the result reports an error, so a failed service call never fails
			// validation.
			JScript+= " var WebServiceValidationControlReturnValue=true;\n";
			// The leading comma in the parameter string appends the field values to callObj as
			// further arguments.
			JScript+= " var result = "+_WebServiceControlBehaviorTagId+"."+_WebServiceControlFrendlyName+".callService(callObj"+ParametersForCallService+");\n";
			JScript+= " if(result.error)\n";
			JScript+= " {\n";
			JScript+= "   var xfaultcode   = result.errorDetail.code;\n";
			JScript+= "   var xfaultstring = result.errorDetail.string;\n";
			JScript+= "   var xfaultsoap   = result.errorDetail.raw;\n";
			JScript+= "   //alert('ERROR in Web Service Control *"+ClientID+"*:\\n\\nCode=' + xfaultcode + '\\nString=' + xfaultstring + '\\nSoap=' + xfaultsoap);\n";
			JScript+= " }\n";
			JScript+= " // if there was no error\n";
			JScript+= " else\n";
			JScript+= " {\n";
			JScript+= "   WebServiceValidationControlReturnValue = result.value;\n";
			JScript+= " }\n";
			JScript+= " return WebServiceValidationControlReturnValue;\n";
			JScript+= "}\n";
			// Runs on window onload: it snapshots the field values and binds the service URL to
			// the behavior div under the friendly name.
			JScript+= "function __Initialize_"+ClientID+"()\n";
			JScript+= "{\n";
			JScript+= "  WebServiceControlStateValue_"+ClientID+" = _WebServiceValidator_GetStateValueFromValidatedFields(\""+ParametersForCallService+"\");\n";
			JScript+= "  "+_WebServiceControlBehaviorTagId+".useService('"+_WebServiceURL+"','"+_WebServiceControlFrendlyName+"');\n";
			JScript+= "}\n";
			JScript+= "attachEvent('onload', __Initialize_"+ClientID+");\n";
			JScript+= "</script>\n";
			// Keyed per ClientID, so each validator registers its own block once.
			this.Page.RegisterClientScriptBlock("WebServiceValidateFunction"+ClientID, JScript);

			JScript = "\n<script language=\"JavaScript\">\n";
			// Declares the snapshot variable that __Initialize_ fills on load and that the
			// validation function compares against.
			JScript+= "var WebServiceControlStateValue_"+ClientID+"=null;\n";
			JScript+= "</script>\n";
			this.Page.RegisterStartupScript("WebServiceValidateStartup"+ClientID, JScript);

			JScript = "\n<script language=\"JavaScript\">\n";
			// Attached as onchange to every validated field; it hides this validator's info span
			// when the field is emptied.
			JScript+= "function WebServiceControlValidatorRemoveTextFromInfoSpanIfValueIsEmpty(TextFieldId,SpanInfoId)\n";
			JScript+= "{\n";
			JScript+= " if(document.all[SpanInfoId])\n";
			JScript+= " {\n";
			JScript+= "   if(document.all[TextFieldId].value.length==0)\n";
			JScript+= "   {\n";
			JScript+= "     document.all[SpanInfoId].style.display='none';\n";
			JScript+= "   }\n";
			JScript+= " }\n";
			JScript+= "}\n";

			JScript+= "function _WebServiceValidator_GetStateValueFromValidatedFields(fields)\n";
			JScript+= "{\n";
			JScript+= " if(fields==null || fields=='')\n";
			JScript+= " {\n";
			JScript+= "   return fields;\n";
			JScript+= " }\n";
			// Drops the first comma and turns the rest into '+', so ",encodeURI(a),encodeURI(b)"
			// becomes "encodeURI(a)+encodeURI(b)", which eval turns into the joined string.
			JScript+= " fields = fields.replace(/[,]{1}/,'');\n";
			JScript+= " fields = fields.replace(/[,]/g,'+');\n";
			JScript+= " return eval(fields);\n";
			JScript+= "}\n";
			// Reads a field's client value by type: the text for text-like inputs, the checked
			// state for checkbox and radio, comma-joined selected values for multi-select, and the
			// selected value for single select. It gives null for a missing element or any other
			// type.
			JScript+= "function GetValueFromFormElement(FormElementId)\n";
			JScript+= "{\n";
			JScript+= " var _FormElement = document.all[FormElementId];\n";
			JScript+= " var ReturnValue=null;\n";
			JScript+= " if(_FormElement)\n";
			JScript+= " {\n";
			JScript+= "   switch(_FormElement.type)\n";
			JScript+= "   {\n";
			JScript+= "     case 'textarea':\n";
			JScript+= "     case 'hidden':\n";
			JScript+= "     case 'password':\n";
			JScript+= "     case 'text':\n";
			JScript+= "     {\n";
			JScript+= "       return _FormElement.value;\n";
			JScript+= "       break;\n";
			JScript+= "     }\n";
			JScript+= "     case 'checkbox':\n";
			JScript+= "     {\n";
			JScript+= "       ReturnValue=_FormElement.checked;\n";
			JScript+= "       return ReturnValue;\n";
			JScript+= "       break;\n";
			JScript+= "     }\n";
			JScript+= "     case 'radio':\n";
			JScript+= "     {\n";
			JScript+= "       ReturnValue=_FormElement.checked;\n";
			JScript+= "       return ReturnValue;\n";
			JScript+= "       break;\n";
			JScript+= "     }\n";
			JScript+= "     case 'select-multiple':\n";
			JScript+= "     {\n";
			JScript+= "       for(var i=0;i<_FormElement.options.length;i++)\n";
			JScript+= "       {\n";
			JScript+= "         if(_FormElement.options[i].selected)\n";
			JScript+= "         {\n";
			JScript+= "           if(ReturnValue==null)\n";
			JScript+= "           {\n";
			JScript+= "             ReturnValue =_FormElement.options[i].value;\n";
			JScript+= "           }\n";
			JScript+= "           else\n";
			JScript+= "           {\n";
			JScript+= "             ReturnValue += ',' + _FormElement.options[i].value;\n";
			JScript+= "           }\n";
			JScript+= "         }\n";
			JScript+= "       }\n";
			JScript+= "       return ReturnValue;\n";
			JScript+= "       break;\n";
			JScript+= "     }\n";
			JScript+= "     case 'select-one':\n";
			JScript+= "     {\n";
			JScript+= "       if(_FormElement.selectedIndex!=-1)\n";
			JScript+= "       {\n";
			JScript+= "         ReturnValue =_FormElement.options[_FormElement.selectedIndex].value;\n";
			JScript+= "       }\n";
			JScript+= "       return ReturnValue;\n";
			JScript+= "       break;\n";
			JScript+= "     }\n";
			JScript+= "   }\n";
			JScript+= " }\n";
			JScript+= " return ReturnValue;\n";
			JScript+= "}\n";
			JScript+= "</script>\n";
			// The shared helpers use one fixed key, so they are emitted once however many
			// validators the page holds.
			this.Page.RegisterClientScriptBlock("WebServiceValidateStaticFunctions", JScript);
		}
		
		/// <summary>
		/// Throws when no parameters, URL or function name are set. It also appends "?WSDL" to a
		/// URL lacking "?wsdl" anywhere, which covers absolute URLs the setter leaves unchanged.
		/// </summary>
		private void CheckEnteredProperties()
		{
			if(Parameters.Count==0)
			{
				throw new System.Exception("Parameters for WebServiceValidationControl \""+ClientID+"\" were not specified.");
			}
			if(_WebServiceURL==null)
			{
				throw new System.Exception("WebService URL is not specified for WebServiceValidationControl "+ClientID);
			}
			if(_WebServiceURL.Length==0)
			{
				throw new System.Exception("WebService URL is not specified for WebServiceValidationControl "+ClientID);
			}
			if(_WebServiceFunctionName==null)
			{
				throw new System.Exception("WebService function is not specified for WebServiceValidationControl "+ClientID);
			}
			if(_WebServiceFunctionName.Length==0)
			{
				throw new System.Exception("WebService function is not specified for WebServiceValidationControl "+ClientID);
			}
			if(_WebServiceURL.ToLower().IndexOf("?wsdl")==-1)
			{
				_WebServiceURL+="?WSDL";
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			string ParametersForCallService=null;
			string ToolTip=null;
			string MainParameterForAttemByPrimaryClientControls=null;
			
			// Runs first so the loop below sees at least one parameter, which keeps
			// ParametersForCallService non-null.
			CheckEnteredProperties();

			WebControl _WebControl=null;

			foreach(WebServiceValidationControlParameter ParameterCurrentObj in Parameters)
			{
				_WebControl=null;
				// A control given as an object takes precedence and its UniqueID becomes the ID.
				// Otherwise the ID is looked up and the control found is cached on the parameter;
				// the lookup throws if the control is missing or is not a WebControl.
				if(ParameterCurrentObj.ControlToValidateObject!=null)
				{
					_WebControl=ParameterCurrentObj.ControlToValidateObject;
					ParameterCurrentObj.ControlToValidate=ParameterCurrentObj.ControlToValidateObject.UniqueID;
				}
				else
				{
					_WebControl=Dorledex.Functions.GetControlFromPageById(ParameterCurrentObj.ControlToValidate,Page) as WebControl;
					if(_WebControl==null)
					{
						throw new System.Exception("Control \""+ParameterCurrentObj.ControlToValidate+"\" specified in WebService Validator \""+ClientID+"\" was not found.");
					}
					ParameterCurrentObj.ControlToValidateObject=_WebControl;
				}

				// Turns off browser autocomplete on each validated field.
				_WebControl.Attributes.Add("autocomplete","off");

				_WebControl.Attributes.Add("onchange","WebServiceControlValidatorRemoveTextFromInfoSpanIfValueIsEmpty('"+_WebControl.ClientID+"','SPAN_INFO_"+ClientID+"');");

				// Keeps the first parameter's ID as the fallback validation target.
				if(ToolTip == null)
				{
					ToolTip=ParameterCurrentObj.ControlToValidate;
				}

				// The first parameter marked IsPrimaryControl becomes the base validator's
				// ControlToValidate; e.g. with parameters A and B (primary) the target is B, and
				// with no primary it is A.
				if((MainParameterForAttemByPrimaryClientControls==null) && (ParameterCurrentObj.IsPrimaryControl))
				{
					MainParameterForAttemByPrimaryClientControls=ParameterCurrentObj.ControlToValidate;
				}

				// Appending to a null string yields a leading comma, e.g.
				// ",encodeURI(GetValueFromFormElement('txtA'))".
				ParametersForCallService+=",encodeURI(GetValueFromFormElement('"+_WebControl.ClientID+"'))";
			}
			// Must be set before RegisterJSScript and Render, which both embed these names.
			_WebServiceControlBehaviorTagId="WebServiceControlBehaviorTagId_"+this.ClientID;
			_WebServiceControlFrendlyName="WebServiceControlFrendlyName_"+this.ClientID;
			
			if(MainParameterForAttemByPrimaryClientControls==null)
			{
				MainParameterForAttemByPrimaryClientControls=ToolTip;
			}
			ControlToValidate=MainParameterForAttemByPrimaryClientControls;
			RegisterJSScript(ParametersForCallService);
			// Client script is forced on because the whole check happens in the generated script.
			EnableClientScript=true;
			ClientValidationFunction="__WebServiceValidate_"+ClientID;
			Text=_WebServiceControlText;
			base.OnPreRender(e);
		}

		protected override void Render(HtmlTextWriter output)
		{
			// Ensures the parameters are in Controls before rendering.
			EnsureChildControls();


			// Empty div whose id the generated script calls useService and callService on.
			output.AddAttribute(HtmlTextWriterAttribute.Class,"BehaviorForWebService");
			output.AddAttribute(HtmlTextWriterAttribute.Id,_WebServiceControlBehaviorTagId);
			output.RenderBeginTag(HtmlTextWriterTag.Div);
			output.RenderEndTag();


			// The info span exists only in this mode: it starts hidden and holds ErrorMessage,
			// while Text (taken from TextOfError) is rendered by the base validator.
			if(this._IsValidOnError==true)
			{
				output.AddAttribute(HtmlTextWriterAttribute.Id,"SPAN_INFO_"+ClientID);
				output.AddAttribute("style","display:none;");
				output.AddAttribute(HtmlTextWriterAttribute.Class,this.CssClass);
				output.RenderBeginTag(HtmlTextWriterTag.Span);
				TextWriter TextWriterObj = output.InnerWriter;
				TextWriterObj.Write(ErrorMessage);
				output.RenderEndTag();
			}
			base.Render(output);
		}
	}
}
