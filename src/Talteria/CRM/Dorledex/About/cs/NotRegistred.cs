/*
 * A page variant that shows the shared license details; it attaches an empty Load handler in
 * OnInit and leaves all content to AboutBase.
 */
namespace Talteria.CRM.Dorledex.About.cs
{
  using System;
  using System.Web.UI.WebControls;

  /// <summary>
  ///		Summary description for NotRegistred.
  ///		NotRegistred - translation pages
  /// </summary>
  public class NotRegistred : Talteria.CRM.Dorledex.About.AboutBase
  {
    private void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnInit(EventArgs e)
    {
      InitializeComponent();
      base.OnInit(e);
    }

    private void InitializeComponent()
    {
      this.Load += new System.EventHandler(this.Page_Load);
    }
  }
}
