using System;
using System.Collections;
using System.Drawing.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Dorledex;

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>
	/// Button that calls a web service on the client with values of form elements
	/// </summary>
	[ControlBuilder(typeof(WebServiceStoreButtonControlBuilder))]
	[ToolboxData("<{0}:WebServiceStoreButton runat=server></{0}:WebServiceStoreButton>")]
	[ParseChildren(false)]
	public class WebServiceStoreButton : HtmlButton
	{
		private WebServiceStoreButtonControlParametersCollection _Parameters = new WebServiceStoreButtonControlParametersCollection();

		//-----------------------------------
		//private variables
		//-----------------------------------
		private string _WebServiceURL = null;
		private string _WebServiceFunctionName = null;
		private string _WebServiceStoreButtonBehaviorTagId = null;
		private string _WebServiceStoreButtonFrendlyName = null;
		private string _WebServiceStoreButtonText = null;
		private	string _ClientFunction = null;

		//--------------------------------------------------
		//public properties
		//--------------------------------------------------
		/// <summary>
		/// WebService url
		/// </summary>
		public string WebServiceURL
		{
			get
			{
				return _WebServiceURL;
			}
			set
			{				
				_WebServiceURL = value;
				// The sum is -2 only when both IndexOf calls return -1, which means neither scheme
				// is present. Relative paths are then rooted at the site URL after one leading
				// slash is removed; for example, "/svc.asmx" becomes base + "/svc.asmx".
				if(_WebServiceURL!=null && _WebServiceURL.IndexOf("http://")+_WebServiceURL.IndexOf("https://")==-2)
				{
					_WebServiceURL = _WebServiceURL.Trim();
					_WebServiceURL = (_WebServiceURL.IndexOf("/")==0)?_WebServiceURL.Remove(0,1):_WebServiceURL;
					_WebServiceURL = Dorledex.Functions.GetCurrentFullURL +"/" + _WebServiceURL;
				}
			}
		}

		/// <summary>
		/// WebService function
		/// </summary>
		public string WebServiceFunctionName
		{
			get
			{
				return _WebServiceFunctionName;
			}
			set
			{					
				_WebServiceFunctionName = value;
			}
		}

		/// <summary>
		/// Text of the button
		/// </summary>
		public string TextOfButton
		{
			get
			{
				return _WebServiceStoreButtonText;
			}
			set
			{					
				_WebServiceStoreButtonText = value;
			}
		}

		/// <summary>
		/// ClientFunction of the button
		/// </summary>
		public string ClientFunction
		{
			get
			{
				return _ClientFunction;
			}
			set
			{					
				_ClientFunction = value;
			}
		}

		/// <summary>
		/// Parameters collection
		/// </summary>
		public WebServiceStoreButtonControlParametersCollection Parameters
		{
			get
			{
				return _Parameters;
			}
		}


		//--------------------------------------------------
		//protected methodes
		//--------------------------------------------------
		/// <summary>
		/// AddParsedSubObject will add parameters objects to _Parameters collection
		/// </summary>
		protected override void AddParsedSubObject(object obj) 
		{
			WebServiceStoreButtonControlParameter wSSBCP = obj as WebServiceStoreButtonControlParameter;

			if (wSSBCP != null) 
			{
				_Parameters.Add(obj);
			}
		} 

		/// <summary>
		/// createChildControls creates all child controls - here paramenter objects are added as child controls
		/// </summary>
		protected override void CreateChildControls()
		{
			System.Collections.IEnumerator m_IEnumerator = _Parameters.GetEnumerator();

			while(m_IEnumerator.MoveNext())
			{
				this.Controls.Add((WebServiceStoreButtonControlParameter) m_IEnumerator.Current);
			}
		}

		/// <summary>
		/// This function registers: 
		/// 1.) client functions to set all parameters specified and call to WebService
		/// 2.) static helper functions for easier programming (this should be done only once per page and per js function)
		/// </summary>
		private void RegisterJSScript(string ParametersForCallService,bool oldDisabled)
		{
			//----------------------------------------------
			//JavaScript - for this client function
			//----------------------------------------------
			string jsFunction = "\n<script language=\"JavaScript\">\n";
			//-------------------------------------
			//first function - this function will control WebServiceStoreButton client function call
			//------------------------------------- 
			jsFunction += "function SaveValuesFromWebServiceStoreButtonParams_" + this.ClientID + "(buttonReference)\n";
			jsFunction += "{\n";
			jsFunction += " var IsPageValid = true; \n";
			jsFunction += " if(typeof(Page_ClientValidate) == 'function') \n";
			jsFunction += " {\n";
			jsFunction += "   IsPageValid = Page_ClientValidate();\n";
			jsFunction += " }\n";
			// IsClicked blocks a second call until the button gets focus again (see
			// __WebServiceButtonStoreOnFocus), so a double click does not store the data twice. It
			// is set only after the call returns.
			jsFunction += " if(IsPageValid && buttonReference.IsClicked == false) \n";
			jsFunction += " {\n";
			jsFunction += "   document.body.style.cursor='wait';\n";
			// The call is synchronous (async = false), so the wait cursor covers the whole
			// request, up to the 120 second timeout.
			jsFunction += "   var ReturnValue = SetValueFromWebServiceStoreButtonParams_" + this.ClientID + "();\n";
			jsFunction += "   document.body.style.cursor='default';\n";
			jsFunction += "   buttonReference.IsClicked = true;\n";
			// ClientFunction is put into the script as written, so it must be a plain global
			// function name; it is called with the button and the service result, or false if the
			// call failed.
			jsFunction += "   if(typeof(" +_ClientFunction+")=='function')\n";
			jsFunction += "   {\n";
			jsFunction += "" + _ClientFunction+"(buttonReference, ReturnValue);\n";
			jsFunction += "   }\n";
			jsFunction += " }\n";
			// Always returns false, so the button never posts the form back.
			jsFunction += " return false;\n";
			jsFunction += "}\n";
			//-------------------------------------
			//second function - setting webservice parameters
			//------------------------------------- 
			jsFunction += "function SetValueFromWebServiceStoreButtonParams_" + this.ClientID + "()\n";
			jsFunction += "{\n";
			// The behavior tag id matches the id of the empty div written in Render.
			jsFunction += " var callObj = document.all['" + _WebServiceStoreButtonBehaviorTagId + "'].createCallOptions();\n";
			jsFunction += " callObj.funcName = '" + _WebServiceFunctionName + "';      // Name of the remote function.\n";
			jsFunction += " callObj.async = false;         // A Boolean that specifies the type of call\n";
			jsFunction += " callObj.timeout = 120;         // Timeout for the method call (seconds)\n";
			jsFunction += " var WebServiceStoreButtonReturnValue=false;\n";
			jsFunction += " var result = document.all['" + _WebServiceStoreButtonBehaviorTagId + "']." + _WebServiceStoreButtonFrendlyName +".callService(callObj" + ParametersForCallService +");\n";
			jsFunction += " if(result.error)\n";
			jsFunction += " {\n";
			jsFunction += "   var xfaultcode   = result.errorDetail.code;\n";
			jsFunction += "   var xfaultstring = result.errorDetail.string;\n";
			jsFunction += "   var xfaultsoap   = result.errorDetail.raw;\n";
			jsFunction += "   alert('ERROR in WebServiceStoreButton Control *" + this.ClientID  + "*:\\n\\nCode=' + xfaultcode + '\\nString=' + xfaultstring + '\\nSoap=' + xfaultsoap);\n";
			jsFunction += " }\n";
			jsFunction += " // if there was no error\n";
			jsFunction += " else\n";
			jsFunction += " {\n";
			jsFunction += "   WebServiceStoreButtonReturnValue = result.value;\n";
			jsFunction += " }\n";
			jsFunction += " return WebServiceStoreButtonReturnValue;\n";
			jsFunction += "}\n";
			//-------------------------------------
			//third function - initializing webservice spport in DIB
			//------------------------------------- 
			jsFunction += "function __Initialize_WebServiceStoreButton_" + this.ClientID + "()\n";
			jsFunction += "{\n";
			jsFunction += " var objUseOptions = new Object();\n";
			jsFunction += " objUseOptions.reuseConnection = true;\n";
			jsFunction += " "+ _WebServiceStoreButtonBehaviorTagId +".useService('"+ _WebServiceURL +"','"+ _WebServiceStoreButtonFrendlyName +"',objUseOptions);\n";
			jsFunction += "}\n";
			// Each button sets itself up on window load; the button stays disabled until
			// onserviceavailable on its div runs __EnableWebServiceStoreButton.
			jsFunction += "var __WebServiceStoreButtonOldDisabled_" + this.ClientID + " = " + oldDisabled.ToString().ToLower() + ";\n";
			jsFunction += "window.attachEvent('onload', __Initialize_WebServiceStoreButton_" + this.ClientID + ");\n";
			jsFunction += "</script>\n";

			// The key holds ClientID, so each button registers its own functions. The helper block
			// below uses a fixed key, so only the first button's block is kept; each button's
			// oldDisabled value is kept in its own block above.
			this.Page.RegisterClientScriptBlock("WebServiceStoreButtonFunction" + this.ClientID, jsFunction);


			//-------------------------------------
			//JavaScript - staticFunction
			//-------------------------------------
			jsFunction = "\n<script language=\"JavaScript\">\n";
			//static function 1
			jsFunction += "function __WebServiceButtonStoreOnFocus(focusedButton)\n";
			jsFunction += "{\n";
			jsFunction += " focusedButton.IsClicked = false;\n";
			jsFunction += "}\n";
			//static function 2
			jsFunction += "function __EnableWebServiceStoreButton(webServiceStoreButtonId)\n";
			jsFunction += "{\n";
			jsFunction += " if(document.all[webServiceStoreButtonId])\n";
			jsFunction += " {\n";
			// The button goes back to the Disabled state it had before OnPreRender forced it on.
			jsFunction += "   document.all[webServiceStoreButtonId].disabled = window['__WebServiceStoreButtonOldDisabled_' + webServiceStoreButtonId];\n";
			jsFunction += " }\n";
			jsFunction += "}\n";
			//static function 3
			jsFunction += "function GetValueFromFormElementStoreButton(FormElementId,OptionalParameter)\n";
			jsFunction += "{\n";
			jsFunction += " var _FormElement = document.all[FormElementId];\n";
			jsFunction += " var ReturnValue=null;\n";
			jsFunction += " if(_FormElement)\n";
			jsFunction += " {\n";
			jsFunction += "   switch(_FormElement.type)\n";
			jsFunction += "   {\n";
			jsFunction += "     case 'textarea':\n";
			jsFunction += "     case 'hidden':\n";
			jsFunction += "     case 'password':\n";
			jsFunction += "     case 'text':\n";
			jsFunction += "     {\n";
			jsFunction += "       return _FormElement.value;\n";
			jsFunction += "       break;\n";
			jsFunction += "     }\n";
			jsFunction += "     case 'checkbox':\n";
			jsFunction += "     {\n";
			jsFunction += "       ReturnValue=_FormElement.checked;\n";
			jsFunction += "       return ReturnValue;\n";
			jsFunction += "       break;\n";
			jsFunction += "     }\n";
			jsFunction += "     case 'radio':\n";
			jsFunction += "     {\n";
			jsFunction += "       ReturnValue=_FormElement.checked;\n";
			jsFunction += "       if(OptionalParameter=='value')\n";
			jsFunction += "       {\n";
			jsFunction += "         ReturnValue=_FormElement.value;\n";
			jsFunction += "       }\n";
			jsFunction += "       return ReturnValue;\n";
			jsFunction += "       break;\n";
			jsFunction += "     }\n";
			// The selected values are joined with commas, in option order; if nothing is selected
			// the result is null.
			jsFunction += "     case 'select-multiple':\n";
			jsFunction += "     {\n";
			jsFunction += "       for(var i=0;i<_FormElement.options.length;i++)\n";
			jsFunction += "       {\n";
			jsFunction += "         if(_FormElement.options[i].selected)\n";
			jsFunction += "         {\n";
			jsFunction += "           if(ReturnValue==null)\n";
			jsFunction += "           {\n";
			jsFunction += "             ReturnValue =_FormElement.options[i].value;\n";
			jsFunction += "           }\n";
			jsFunction += "           else\n";
			jsFunction += "           {\n";
			jsFunction += "             ReturnValue += ',' + _FormElement.options[i].value;\n";
			jsFunction += "           }\n";
			jsFunction += "         }\n";
			jsFunction += "       }\n";
			jsFunction += "       return ReturnValue;\n";
			jsFunction += "       break;\n";
			jsFunction += "     }\n";
			jsFunction += "     case 'select-one':\n";
			jsFunction += "     {\n";
			jsFunction += "       if(_FormElement.selectedIndex!=-1)\n";
			jsFunction += "       {\n";
			jsFunction += "         ReturnValue =_FormElement.options[_FormElement.selectedIndex].value;\n";
			// OptionalParameter is lowercased by its setter, so "Text" also picks the option text
			// instead of its value.
			jsFunction += "         if(OptionalParameter=='text')\n";
			jsFunction += "         {\n";
			jsFunction += "           ReturnValue =_FormElement.options[_FormElement.selectedIndex].text;\n";
			jsFunction += "         }\n";
			jsFunction += "       }\n";
			jsFunction += "       return ReturnValue;\n";
			jsFunction += "       break;\n";
			jsFunction += "     }\n";
			jsFunction += "   }\n";
			jsFunction += " }\n";
			jsFunction += " return ReturnValue;\n";
			jsFunction += "}\n";
			jsFunction += "</script>\n";

			this.Page.RegisterClientScriptBlock("WebServiceStoreButtonStaticFunctions", jsFunction);
		}

		/// <summary>
		/// function CheckEnteredProperties checks if a program user set the web service url and its function name
		/// </summary>
		private void CheckEnteredProperties()
		{
			if(_ClientFunction == null)
			{
				throw new Exception("Client function name is not specified for WebServiceStoreButton " + this.ClientID);
			}
			if(_ClientFunction.Length==0)
			{
				throw new Exception("Client function name is not specified for WebServiceStoreButton " + this.ClientID);
			}			

			if(_WebServiceURL == null)
			{
				throw new Exception("WebService URL is not specified for WebServiceStoreButton " + this.ClientID);
			}			
			if(_WebServiceURL.Length==0)
			{
				throw new Exception("WebService URL is not specified for WebServiceStoreButton " + this.ClientID);
			}

			if(_WebServiceFunctionName == null)
			{
				throw new Exception("WebService function is not specified for WebServiceStoreButton " + this.ClientID);
			}
			if(_WebServiceFunctionName.Length==0)
			{
				throw new Exception("WebService function is not specified for WebServiceStoreButton " + this.ClientID);
			}			

			//this is not necessary but it's a good idea to add "?WSDL" to the ws url 
			if(_WebServiceURL.ToLower().IndexOf("?wsdl")==-1)
				_WebServiceURL += "?WSDL";
		}

		//--------------------------------------------------
		//overiden methodes
		//--------------------------------------------------
		/// <summary>
		/// OnPreRender - in this stage we will create ONCLICK event to start our client function
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			string jsParametersForCallService = null;//js parameters for WebService
			//std
			this.Attributes.Add("onmouseover", AdditionalAppSettings.OnMouseOverColorForButton);
			this.Attributes.Add("onmouseout",  AdditionalAppSettings.OnMouseOutColorForButton);
			this.Attributes.Add("onfocus",  "__WebServiceButtonStoreOnFocus(this);");

			//first init disabled property (initially disabled)
			bool WeInitiallyDisabled = Disabled;
			Disabled=true;

			//check for necessary input
			CheckEnteredProperties();

			//if control is visible on the page, daal form elements and parameters
			if(this.Visible==true)
			{
				//start searching valid form elements
				Control ControlWhichValueWeWantToDaal;
				// The order of the parameters sets the order of the callService arguments, and
				// each value is passed through encodeURI. If no parameter is present, the string
				// stays null and adds nothing to the call.
				foreach(WebServiceStoreButtonControlParameter wSSBCP in Parameters)
				{
					//try to find a controll according to the id given
					ControlWhichValueWeWantToDaal = Dorledex.Functions.GetControlFromPageById(wSSBCP.ControlID,this.Page);

					if(ControlWhichValueWeWantToDaal==null)
						throw new Exception("Control \"" + wSSBCP.ControlID + "\" specified in WebServiceStoreButton \""+ this.ClientID +"\" was not found.");

					//if we found a control -> we will add it java script part
					jsParametersForCallService += "," + "encodeURI(GetValueFromFormElementStoreButton('"+ ControlWhichValueWeWantToDaal.ClientID +"','"+ wSSBCP.OptionalParameter + "'))";
				}
			}

			
			this.Attributes.Add("onclick", "return SaveValuesFromWebServiceStoreButtonParams_" + this.ClientID + "(this);");

			//my controls variables must be created before rendering -> so they are created here
			this.InnerHtml = _WebServiceStoreButtonText;
			// These names come from ClientID and must be set before RegisterJSScript, which puts
			// them into the script.
			_WebServiceStoreButtonBehaviorTagId = "WebServiceStoreButtonBehaviorTagId_" + this.ClientID;
			_WebServiceStoreButtonFrendlyName = "WebServiceStoreButtonFrendlyName_" + this.ClientID;
			RegisterJSScript(jsParametersForCallService,WeInitiallyDisabled);
			
			//ending call
			base.OnPreRender (e);
			
		}

		protected override void Render(HtmlTextWriter output)
		{
			//render child controls(parameters)
			this.EnsureChildControls();
			// This div hosts the web service behavior. Its id must match
			// _WebServiceStoreButtonBehaviorTagId, which is set in OnPreRender.
			output.AddAttribute("onserviceavailable", "__EnableWebServiceStoreButton('" + this.ClientID + "');");
			output.AddAttribute(HtmlTextWriterAttribute.Class , "BehaviorForWebService");
			output.AddAttribute(HtmlTextWriterAttribute.Id    , _WebServiceStoreButtonBehaviorTagId);
			output.RenderBeginTag(HtmlTextWriterTag.Div);
			output.RenderEndTag();
			//ending call
			base.Render(output);
		} 
	}

	//-----------------------
	//webservice parameters collection
	//-----------------------
	public class WebServiceStoreButtonControlParametersCollection: IList, ICollection, IEnumerable
	{
		private ArrayList _Parameters=new ArrayList();

		/// <summary>
		/// Number of items in the collection
		/// </summary>
		public int Count
		{
			get
			{
				return _Parameters.Count;
			}
		}

		/// <summary>
		/// Capacity of number of items in the collection
		/// </summary>
		public int Capacity
		{
			get
			{
				return _Parameters.Capacity;
			}
			set
			{
				_Parameters.Capacity = value;
			}
		}

		/// <summary>
		/// IsSynchronised property
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return _Parameters.IsSynchronized;
			}
		}

		/// <summary>
		/// Get a member of the collection using index
		/// </summary>
		public WebServiceStoreButtonControlParameter this[int index]
		{
			get						{ return (WebServiceStoreButtonControlParameter)_Parameters[index];  }
			set						{  _Parameters[index]=value;  }
		}

		/// <summary>
		/// Get a member of the collection using index
		/// </summary>
		object IList.this[int index]
		{
			get						{ return (WebServiceStoreButtonControlParameter)_Parameters[index];  }
			// The cast throws for anything that is not a parameter. Add and Insert accept any
			// object without checking.
			set						{  _Parameters[index]=(WebServiceStoreButtonControlParameter)value;  }
		}

        /// <summary>
		/// This is used to add new parameter to the collection
        /// </summary>
        public int Add(Object AddValue) 
		{
			return _Parameters.Add (AddValue);
		}

		/// <summary>
		/// This is used to return SyncRoot
		/// </summary>
		public Object SyncRoot 
		{ 
			get 
			{ 
				return _Parameters.SyncRoot ; 
			} 
		}

		/// <summary>
		/// This function copies the values 
		/// </summary>
		public void CopyTo (Array _Array, int index)
		{
			_Parameters.CopyTo (_Array, index); 
		}

		/// <summary>
		/// This is overridden method GetEnumerator
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _Parameters.GetEnumerator(); 
		}

		/// <summary>
		/// This funciton removes all the items in the list
		/// </summary>
		public void Clear()
		{
			_Parameters.Clear();
		}

		/// <summary>
		/// This function checks if value is present in the list
		/// </summary>
		public bool Contains (object _item)
		{
			return _Parameters.Contains (_item);
		}

		/// <summary>
		/// This function gets the index of the value 
		/// </summary>
		public int IndexOf ( object _value )
		{
			return _Parameters.IndexOf (_value);
		}

		/// <summary>
		/// This function inserts a value at perticular index
		/// </summary>
		public void Insert ( int _index,Object _value)
		{
			_Parameters.Insert (_index, _value);
		}
  
		/// <summary>
		/// This function determines whether the list is fixed size or not
		/// </summary>
		public bool IsFixedSize
		{				
			get 
			{ 
				return _Parameters.IsFixedSize; 
			}
		}

		/// <summary>
		/// This function checks if the list is readonly or not
		/// </summary>
		public bool IsReadOnly 
		{
			get 
			{ 
				return _Parameters.IsReadOnly; 
			}
		}

		/// <summary>
		///  Removes a specify parameter object from the collection 
		/// </summary>
		public void Remove (object _obj)
		{
			_Parameters.Remove(_obj);
		}
                
		/// <summary>
		///  Removes a parameter object placed at index specified
		/// </summary>
		public void RemoveAt (int _index)
		{
			_Parameters.RemoveAt (_index);
		}
	}

	//---------------------
	//single parameter control
	//---------------------
    [ToolboxData("<{0}:WebServiceStoreButtonControlParameter runat=server></{0}:WebServiceStoreButtonControlParameter>")]
	public class WebServiceStoreButtonControlParameter:Control
    {
		//------------------
		//private variables
		//------------------
		private string _ControlID = null; 
		private string _OptionalParameter = null;

		//--------------------------------------------
		//public properties
		//--------------------------------------------

		/// <summary>
		/// Form element Id
		/// </summary>
		public string ControlID
		{
			get
			{
				return _ControlID;
			}
			set
			{				
				_ControlID = value;
			}
		}

		/// <summary>
		/// Optional parameter - for radio buttons -> checked or value, for drop down boxes -> value or text 
		/// </summary>
		public string OptionalParameter
		{
			get
			{
				return _OptionalParameter;
			}
			set
			{				
				_OptionalParameter = value;
				if(_OptionalParameter!=null)
					_OptionalParameter = _OptionalParameter.ToLower();
			}
		}
    }

	//--------------------------
	//control builder controling value of nested parameter controls
	//--------------------------
	class WebServiceStoreButtonControlBuilder : ControlBuilder  
	{

		public override Type GetChildControlType(string tagName, IDictionary attributes) 
		{
			// Tag names are matched ignoring case; every other nested tag gets no typed child
			// control.
			if (String.Compare(tagName, "WebServiceStoreButtonControlParameter", true) == 0) 
				return typeof(WebServiceStoreButtonControlParameter);
			else 
				return null;
		}

		/// <summary>
		/// Left empty so literal text between nested tags is thrown away.
		/// </summary>
		public override void AppendLiteralString(string s) 
		{
		}

		public override bool AllowWhitespaceLiterals() 
		{
			return false;
		}

		public override bool HtmlDecodeLiterals() 
		{
			return true;
		}
	}
}
