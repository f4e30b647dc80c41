namespace Dorledex
{
  using System;
  using System.Web;
  using System.Web.UI.HtmlControls;

  /// <summary>
  /// Summary description for ShowLicense.
  /// </summary>
  public class ShowLicense : ASPNetPortal.ShowLicense
  {
    /// <summary>
    /// Empty. All behaviour comes from ASPNetPortal.ShowLicense.
    /// </summary>
    private void Page_Load(object sender, System.EventArgs e)
    {
      
    }

    #region Web Form Designer generated code

    /// <summary>Raises the <see cref="E:Init">Init</see> event.</summary>
    /// <param name="e">An <see cref="EventArgs"></see> that contains the event data.</param>
    override protected void OnInit(System.EventArgs e)
    {
      //
      // CODEGEN: This call is required by the ASP.NET Web Form Designer.
      //
      InitializeComponent();
      // The Load handler is wired before base.OnInit raises Init.
      base.OnInit(e);
    }
    
    /// <summary>Required method for Designer support - do not modify the contents of this method with the code editor.</summary>
    private void InitializeComponent()
    {    
      this.Load += new System.EventHandler(this.Page_Load);
    }

    #endregion
  }
}
