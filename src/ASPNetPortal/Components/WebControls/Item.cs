/*
 * Control that only holds three settings. CheckBoxControlBuilder maps each item child tag to this
 * type, so the tag's attributes fill these properties.
 */
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.Design;
using System.Web.UI.HtmlControls;

namespace ASPNetPortal.Components.WebControls
{
	[
	ToolboxData("<{0}:Item runat=server></{0}:Item>")
	]
	public class Item : System.Web.UI.Control
	{
	  /// <summary>
	  /// Both flags default to false. ChangedControl defaults to null.
	  /// </summary>
	  private bool									_EnableChangedControl=false;
	  private string								_ChangedControl;
	  private bool                  _clearDestinationFields=false;

    public bool EnableChangedControl
	  {
	    get
	    {
	      return _EnableChangedControl;
	    }
	    set
	    {
	      _EnableChangedControl = value;
	    }
	  }

    public string ChangedControl
	  {
	    get
	    {
	      return _ChangedControl;
	    }
	    set
	    {
	      _ChangedControl = value;
	    }
	  }

    public bool ClearDestinationFields
  	{
  	  get
  	  {
  	    return _clearDestinationFields;
  	  }
  	  set
  	  {
  	    _clearDestinationFields = value;
  	  }
  	}
  }
}
