/*
 * Label that shows a default text when its own Text is empty at prerender. DefaultText translates
 * the value it is given, while DefaultTextNoTranslated stores it raw. UseDefaultText and UseText
 * swap the label between its own text and the default, keeping the saved text in view state.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using ASPNetPortal;

namespace ASPNetPortal.Components.WebControls
{
  /// <summary>
  /// Summary description for LabelExtended.
  /// </summary>
  [
  ToolboxData("<{0}:LabelExtended runat=server></{0}:LabelExtended>")
  ]
  public class LabelExtended : Label
  {
    private string _DefaultText=string.Empty;

    public LabelExtended()
    {
    }

    public string DefaultText
    {
      get
      {
        return _DefaultText;
      }
      set
      {
        _DefaultText=Talteria.CRM.Core.Localization.Translator.ReturnLocString(value);
      }
    }

    public string DefaultTextNoTranslated
    {
      set
      {
        _DefaultText = value;
      }
    }

    public void UseDefaultText()
    {
      // The key includes ClientID, so UseText must run on a control with the same ClientID to find
      // the saved text.
      this.ViewState[ClientID + "_Text"]=Text;
      Text = DefaultText;
    }
    
    /// <summary>
    /// If UseDefaultText never ran, the entry is null and Convert.ToString gives an empty string.
    /// Prerender then shows the default text again.
    /// </summary>
    public void UseText()
    {
      Text=Convert.ToString(this.ViewState[ClientID + "_Text"]);
    }

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    protected override void OnPreRender(EventArgs e)
    {
      // Runs on every prerender, so an empty Text always ends up as DefaultText, even after
      // UseText.
      if (ASPNetPortal.Functions.IsEmptyString(Text))
        Text = DefaultText;
      base.OnPreRender(e);
    }
  }
}
