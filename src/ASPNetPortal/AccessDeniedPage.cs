namespace ASPNetPortal
{
  using System;
  using System.ComponentModel;
  using System.Web;
  using System.Web.Security;

  /// <summary>
  /// Summary description for AccessDeniedPage.
  /// </summary>
  public class AccessDeniedPage : Portal
  {
    public AccessDeniedPage()
    {
      Page.Init += new EventHandler(Page_Init);
    }

    private void Page_Init(object sender, EventArgs e)
    {
      //CODEGEN: This call is required by the ASP.NET Web Form Designer.
      InitializeComponent();
    }

    #region Web Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {

    }
    #endregion

    /// <summary>
    /// Ends the current response (endResponse true), so code after this call in the request does
    /// not run.
    /// </summary>
    public static void Redirect()
    {
      HttpContext.Current.Response.Redirect("~/Admin/AccessDenied.aspx", true);
    }
  }
}
