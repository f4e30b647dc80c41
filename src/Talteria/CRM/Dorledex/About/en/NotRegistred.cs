/*
 * Declares three page variants: two over AboutBase and one over ProductBase, which also fills the
 * product name. Each attaches an empty Load handler in OnInit before calling base.OnInit, and all
 * displayed content comes from the inherited OnPreRender.
 */
namespace Talteria.CRM.Dorledex.About.en
{
  using System;
  using System.Web.UI.WebControls;

  /// <summary>
  ///		Summary description for NotRegistred.
  ///		NotRegistred - translation pages
  /// </summary>
  public class NotRegistred : Talteria.CRM.Dorledex.About.AboutBase
  {
    private void Page_Load(object sender, EventArgs e) { }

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

  /// <summary>
  ///		Summary description for Product.
  ///		Product - translation pages
  /// </summary>
  public class Product : Talteria.CRM.Dorledex.About.ProductBase
  {
    private void Page_Load(object sender, EventArgs e) { }

    /// <summary>
    /// Product differs from the other two only in its base class, which sets lblProductName before
    /// the shared license fields.
    /// </summary>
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

  /// <summary>
  ///		Summary description for Registred.
  ///		Registred - translation pages
  /// </summary>
  public class Registred : Talteria.CRM.Dorledex.About.AboutBase
  {
    private void Page_Load(object sender, EventArgs e) { }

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
