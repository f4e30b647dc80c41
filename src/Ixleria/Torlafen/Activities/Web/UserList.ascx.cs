namespace Ixleria.Torlafen.Activities.Web
{
  using System;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using Scheduling;

  /// <summary>
  ///		Summary description for UserList.
  /// </summary>
  public partial class UserList : System.Web.UI.UserControl
  {
    #region Web Form Designer generated code
    /// <summary>Raises the <see cref="E:System.Web.UI.Control.Init" /> event. This event initializes the control and is the first step in its lifecycle.</summary>
    /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data.</param>
    override protected void OnInit(EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      // No handlers are wired here. base.OnInit must still run so the Init event fires.
      base.OnInit(e);
    }
		
    /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
    private void InitializeComponent()
    {    

    }
    #endregion
  }
}
