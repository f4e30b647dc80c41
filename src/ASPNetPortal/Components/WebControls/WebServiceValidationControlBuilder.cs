using System;
using System.Collections;
using System.Web.UI;

namespace ASPNetPortal.Components.WebControls
{
	internal class WebServiceValidationControlBuilder: ControlBuilder
	{

		/// This overloaded method inspects the tagname of the subobject and returns the corresponding 
		///  type that should be instatiated for the call
		/// The tagname to look for
		/// Dictionary of Attributes for the tag
		///  Type of class that should be instantiated 
		///  to represent the subobject specified by the tag
		public override System.Type GetChildControlType(
			string tagName, 
			IDictionary attributes)
		{
			// The tag name compares case-insensitively; any other tag returns null and gets the
			// default handling.
			if (String.Compare( 
				tagName, 
				"WebServiceValidationControlParameter", 
				true) ==0)
			{
				return typeof(WebServiceValidationControlParameter);
			}
			else 
			{
				return null;
			}
		}

		/// <summary>
		/// Literal text between the child tags is discarded.
		/// </summary>
		public override void AppendLiteralString(string s) 
		{
		}

		public override bool	AllowWhitespaceLiterals() 
		{	
			return false;	
		}

		public override bool	HtmlDecodeLiterals() 
		{	
			return true;	
		}
	}
}
