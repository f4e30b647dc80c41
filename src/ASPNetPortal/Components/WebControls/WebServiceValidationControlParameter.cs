/*
 * Describes one field checked by the web service validator: its ID or WebControl object, and
 * whether it is the primary control that becomes the validator's ControlToValidate. The validator
 * fills whichever of the ID and the object is missing during OnPreRender.
 */
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
	[
		ToolboxData("<{0}:WebServiceValidationControlParameter runat=server></{0}:WebServiceValidationControlParameter>")
	]
	public class WebServiceValidationControlParameter : Control
	{
		private string _ControlToValidate=null;
		private bool   _IsPrimaryControl=false;
		private WebControl controlToValidateObject=null;
		public WebControl ControlToValidateObject
		{
			get {  return  controlToValidateObject;  }
			set {  controlToValidateObject=value;  }
		}

		public string ControlToValidate
		{
			get {  return  _ControlToValidate;  }
			set {  _ControlToValidate=value;  }
		}

		public bool IsPrimaryControl
		{
			get {  return  _IsPrimaryControl;  }
			set {  _IsPrimaryControl=value;  }
		}
	}
}
