/*
 * Adds the product name label to the license page and sets it before AboutBase fills the remaining
 * fields. The same file declares Product and Registred pages in the "cs" namespace. Each of them
 * only attaches an empty Load handler in OnInit before calling base.OnInit, so all displayed
 * content comes from the base classes' OnPreRender.
 */
namespace Talteria.CRM.Dorledex.About
{
  using System;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;

  public class ProductBase : AboutBase
  {
    protected System.Web.UI.WebControls.Label lblProductName;
    protected override void OnPreRender(EventArgs e)
    {
      lblProductName.Text = Core.Licensing.License.CurrentLicence.ApplicationFullName;
      base.OnPreRender(e);
    }
  }
}
namespace Talteria.CRM.Dorledex.About.cs
{
  using ASPNetPortal;
  using System;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;

  /// <summary>
  ///		Summary description for Product.
  ///		Product - translation pages
  /// </summary>
  public class Product : ProductBase
  {
    private void Page_Load(object sender, EventArgs e) {}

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
  public class Registred : AboutBase
  {
    private void Page_Load(object sender, EventArgs e) {}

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
