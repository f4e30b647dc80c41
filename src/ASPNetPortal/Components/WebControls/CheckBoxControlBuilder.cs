namespace ASPNetPortal.Components.WebControls
{
  using System;
  using System.Collections;
  using System.ComponentModel.Design.Serialization;
  using System.Web.UI;
  using System.Web.UI.HtmlControls;
  using System.Web.UI.WebControls;

  /// <summary>
  /// Control builder that accepts Item child tags.
  /// </summary>
  internal class  CheckBoxControlBuilder : ControlBuilder
  {
    /// <summary>
    /// Overloaded, adds the Item tag to the control.
    /// </summary>
    /// <returns>The child control type name.</returns>
    public override Type GetChildControlType( string tagName, IDictionary attributes )
    {
      // Case-insensitive, so item, Item and ITEM all map to Item. Any other tag gets no child type
      // here.
      if( string.Compare( tagName, "item", true ) == 0 )
        return typeof( Item );
      else
        return null;
    }

    /// <summary>
    /// Remove literal tags.
    /// </summary>
    public override void AppendLiteralString( string s )
    { }

    /// <summary>
    /// No whitspacesd.
    /// </summary>
    /// <returns></returns>
    public override bool AllowWhitespaceLiterals()
    {
      // Together with the empty AppendLiteralString, this keeps whitespace and text between item
      // tags from becoming child controls.
      return false;
    }

    /// <summary>
    /// Decode html elements.
    /// </summary>
    /// <returns></returns>
    public override bool HtmlDecodeLiterals()
    {
      // Entities in literal content are decoded before parsing.
      return true;
    }
  }
}
