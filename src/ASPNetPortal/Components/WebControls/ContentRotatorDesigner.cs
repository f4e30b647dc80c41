using System;
using System.Design;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;

using ASPNetPortal.Components.WebControls;

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>
	/// Designer-Klasse für das ContentRotatorControl.
	/// </summary>
	public class ContentRotatorDesigner : ControlDesigner
	{
    public override string GetDesignTimeHtml()
    {
      // Base design-time output is returned unchanged.
      return base.GetDesignTimeHtml();

    }

    /// <summary>
    /// The persisted inner content is produced by the base designer.
    /// </summary>
    public override string GetPersistInnerHtml()
    {
      Item Item = new Item();
      Item.ChangedControl = "Test";
      return base.GetPersistInnerHtml();
    }

	  /// <summary>
	  /// Writes to the console, then calls the base change handling.
	  /// </summary>
	  public override void OnComponentChanged(object _sender, ComponentChangedEventArgs _ce)
	  {
	    Console.WriteLine("OnChange {0}", _ce.ToString());
	    base.OnComponentChanged(_sender, _ce);
	  }
  }
}
