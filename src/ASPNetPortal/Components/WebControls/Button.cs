/*
 * Extends the HTML button so its text and title pass through a localization translator, and so a
 * click can be gated by a client-side JavaScript expression. When ClientSideFunction holds a
 * non-blank value, OnPreRender registers a script function named from the button's ClientID and
 * points onclick at it. That function posts back only when the expression equals true and
 * otherwise returns false to cancel the click.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls {
  /// <summary>
  /// System.Web.UI.HtmlControls.HtmlButton extended !!!
  /// </summary>
  [ToolboxData("<{0}:Button runat=server></{0}:Button>")]	
  public class Button : System.Web.UI.HtmlControls.HtmlButton {

    #region *** Declarations (Begin)***	
    private System.String _ClientSideFunction = null;
    private string _innerText = null;
    private string _title = null;

    public string ClientSideFunction {
      get {
        return _ClientSideFunction;
      }
      set {
        _ClientSideFunction = value;
	// Trimming turns an all-space value into an empty string, which OnPreRender treats as unset.
	if (value != null) 
	  _ClientSideFunction = value.Trim();
      }
    }

    /// <summary>
    /// Inverts the inherited Disabled flag and keeps no state of its own.
    /// </summary>
    public bool Enabled { 
      get { return ! this.Disabled; }
      set { this.Disabled = ! value; } 
    }

    public override string InnerText { 
      get { return _innerText; }
      // The translated text is handed to the base, so the button renders the localized string.
      set { _innerText = Talteria.CRM.Core.Localization.Translator.ReturnLocString(value); base.InnerText = _innerText; }
    }

    public string Title { 
      get { return _title; }
      set { _title = Talteria.CRM.Core.Localization.Translator.ReturnLocString(value); }
    }
	
    #endregion *** Declarations (End)***		
    	
    #region *** Render Events (Begin)***
    protected override void OnPreRender(System.EventArgs e) {
      if (_ClientSideFunction != null && _ClientSideFunction != string.Empty) {
        // Render the client side JavaScript
        this.RenderClientFunctions();

        // Add onclick attribute and function call for submit button
	base.Attributes.Remove("onclick");
	// This name must match the function built in RenderClientFunctions, since both use the same
	// prefix plus ClientID.
	base.Attributes.Add("onclick", "return ClientSideFunctionIxleriaButton_" + this.ClientID + "();");
	// The title is only written on this path.
	base.Attributes.Add("title", _title);
      }
      base.OnPreRender(e);
    }
    #endregion *** Render Events (End)***		
    
    #region *** Private Methods (Begin)***
    private void RenderClientFunctions() {
	  // Insert JavaScript
	  string strJavaScript;

	  strJavaScript = "\n<script language=\"JavaScript\">\n";
	  strJavaScript = strJavaScript + "<!--\n";
	
	  // Function to execute the client side function
	  strJavaScript = strJavaScript + "function ClientSideFunctionIxleriaButton_" + this.ClientID + "()\n";
	  strJavaScript = strJavaScript + "{\n";

	  // Add Execution Conditions form button
	  strJavaScript = strJavaScript + " if(" + _ClientSideFunction + "==true)\n";
	  strJavaScript = strJavaScript + " {\n";
	  strJavaScript = strJavaScript + " " + Page.GetPostBackEventReference(this) + "\n";
	  strJavaScript = strJavaScript + " return true;\n";
	  strJavaScript = strJavaScript + " }\n";
	  strJavaScript = strJavaScript + "return false;\n";
		
	  strJavaScript = strJavaScript + "}\n";

	  strJavaScript = strJavaScript + "//-->\n";
	  strJavaScript = strJavaScript + "</script>\n";
	
	  // Keyed by ClientID, so each button registers its own block.
	  Page.RegisterClientScriptBlock("ClientSideFunctionIxleriaButton_" + this.ClientID, strJavaScript);
    }
    #endregion *** Private Methods (End)***
  }
}
