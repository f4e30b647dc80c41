/*
 * TextBox with a client-side length limit and a color for read-only text. When both MaxLength and
 * Warning are set, prerender hooks keyup and paste to a per-control script function. If the text
 * is longer than MaxLength, that function alerts the warning and cuts the value down. For example,
 * with MaxLength 10, typing an eleventh character alerts and keeps the first 10.
 */
using System;
using System.Web;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

using ASPNetPortal;

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>
	/// Summary description for TextAreaControl.
	/// </summary>
	public class TextAreaControl : System.Web.UI.WebControls.TextBox
	{
    /// <summary>
    /// -1 means no limit. The value lives in this field, not view state, so a value set in code
    /// lasts only for the current request.
    /// </summary>
    private int MLength=-1;
    private string Warn;

    /// <summary>
    /// The setter stores the translated text, which is placed inside single quotes in the handler
    /// script.
    /// </summary>
    public string Warning
    {
      get{return Warn;}
      set{Warn=Talteria.CRM.Core.Localization.Translator.ReturnLocString(value);}
    }
      
    public override int MaxLength
    {
      get{return MLength;}
      set{MLength=value;}
    }

    /// <summary>
    /// Stored in view state, so it survives postbacks. When unset it returns "#979797". Setting an
    /// empty string turns the coloring off.
    /// </summary>
    public string ReadOnlyInnerTextColor
    {
      get
      {
        object _ReadOnlyInnerTextColor = ViewState["_ReadOnlyInnerTextStyle"];
        if (_ReadOnlyInnerTextColor == null)
          return "#979797";
        return (string)_ReadOnlyInnerTextColor;
      }
      set
      {
        ViewState["_ReadOnlyInnerTextStyle"] = value;
      }
    }

    protected override void OnPreRender(EventArgs e)
    {
      base.OnPreRender(e);
      // Both a limit and a non-empty warning are needed. Without the warning no script is emitted
      // at all.
      if(MaxLength!=-1 && Warning!=null && Warning!="")
      {
        Attributes.Add("onkeyup",ClientID + "_ControlTextLength(" + MaxLength + ", '" + Warning + "');");
        Attributes.Add("onpaste",ClientID + "_ControlTextLength(" + MaxLength + ", '" + Warning + "');");
        RegisterCheckLengthFunction();
      }
      // Applies only while ReadOnly is true, by adding an inline color style.
      if (ReadOnly && ReadOnlyInnerTextColor.Length > 0)
        Style.Add("color", ReadOnlyInnerTextColor);
    }

    protected override void Render(HtmlTextWriter w)
    {
      base.Render(w);
    }

    protected void RegisterCheckLengthFunction()
    {
      string sJScript = "\n<script language='JavaScript'>\n";
      sJScript += "<!--\n";
      sJScript += "function " + ClientID + "_ControlTextLength(max_length, warning)\n";
      sJScript += "{\n";
      // Finds the field by ClientID among the elements of the page's first form.
      sJScript += "  var str = document.forms[0].elements['"+ ClientID + "'].value;\n";
      sJScript += "  var strLength = str.length;\n";
      sJScript += "  if(strLength > max_length)\n";
      sJScript += "  {\n";
      sJScript += "    alert(warning);\n";
      sJScript += "    document.forms[0].elements['" + ClientID + "'].value = str.substring(0, max_length);\n";
      sJScript += "  }\n";
      sJScript += "}\n";

      sJScript += "//-->\n";
      sJScript += "</script>\n";

      // The key includes ClientID, so each text area registers its own function once per page.
      Page.RegisterClientScriptBlock(ClientID + "_TextAreaLengthScript", sJScript );
    }

  }
}
