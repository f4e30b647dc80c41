#region Using Directives

using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

#endregion

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>
	/// WebControl which serves as a button for redirection to a previous page.
	/// </summary>
	public class GoBackButtonControl: HtmlInputButton
	{
    private string _buttonCaption = ASPNetPortal._.__[@"back"];
    private string _title = string.Empty;

    /// <summary>
    /// Gets/sets the back button caption.
    /// </summary>
    /// <value>The back button caption.</value>
    public string ButtonCaption
    {
      get { return _buttonCaption; }
      // The setter stores the value looked up through ASPNetPortal._.__, so the getter returns
      // that result, not the assigned text.
      set { _buttonCaption = ASPNetPortal._.__[value]; }
    }

    /// <summary>
    /// Gets/sets the goback button title.
    /// </summary>
    /// <value>The goback button title.</value>
    public string Title
    {
      get { return _title; }
      set { _title = ASPNetPortal._.__[value]; }
    }

    /// <summary>
    /// Raises the PreRender event. Sets the Visible property of the button
    /// depending on the return URL (go back may be possible or not).
    /// </summary>
    /// <param name="e">A System.EventArgs that contains the event data.</param>
    protected override void OnPreRender( System.EventArgs e)
    {
      // Hidden unless the page is a Portal that allows going back.
      Visible = false;
      ASPNetPortal.Portal portalPage = Page as ASPNetPortal.Portal;
      if ( portalPage != null )
        if ( portalPage.IsGoBackPossible )
        {
          // Validators on the page do not run for this button.
          CausesValidation = false;
          // The URI is passed through RepairInvalidCharactersInJSStrings because it is embedded in
          // a single-quoted JavaScript string. location.replace swaps out the current history
          // entry instead of adding one.
          Attributes.Add( @"onclick", @"document.location.replace('" + Dorledex.Functions.RepairInvalidCharactersInJSStrings(portalPage.GoBackUri.AbsoluteUri) + @"');" );
          Attributes.Add(@"title", _title);
          Value = ButtonCaption;
          Visible = true;
        }
    }
    
    /// <summary>
    /// Renders the control
    /// </summary>
    /// <param name="output">The output stream.</param>
    protected override void Render(HtmlTextWriter output)
    {
      base.Render( output );
    }
  }
}
