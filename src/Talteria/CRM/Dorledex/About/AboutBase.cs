/*
 * Fills an informational page with application, version and license details just before rendering.
 * It reads the current license, the database version and the count of used named seats. Labels
 * that end up empty are then given fallback texts, so derived pages that set only extra fields and
 * call base.OnPreRender still get the full set.
 */
namespace Talteria.CRM.Dorledex.About
{
  using System;
  using System.Drawing;
  using System.Collections;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Text;

  public class AboutBase : System.Web.UI.Page
  {
    public static ASPNetPortal.Components._ _ = new ASPNetPortal.Components._();

    protected System.Web.UI.WebControls.Image imgLogo;
    protected System.Web.UI.WebControls.Image imgManufacturerLogo;
    protected System.Web.UI.WebControls.HyperLink hlAddLicense;
    protected Label lblApplicationFullName;
    protected Label lblWWWVersion;
    protected Label lblDBVersion;
    protected Label lblAuthorizedUser;
    protected Label lblLicensedUntil;
    protected Label lblSupportUntil;
    protected Label lblLicensesCount;
    protected Label lblLicenseExpired;
    protected override void OnPreRender(EventArgs e)
    {
      imgLogo.ImageUrl = ASPNetPortal.Functions.GetCurrentImagesFolder + "/" + Core.Licensing.License.CurrentLicence.LogoPathBig;
      imgManufacturerLogo.ImageUrl = ASPNetPortal.Functions.GetCurrentImagesFolder + "/logoTalteriaHorizontalSmall.jpg";
      hlAddLicense.NavigateUrl = ASPNetPortal.Functions.GetCurrentFullURL + "/AddLicense.aspx";
      lblApplicationFullName.Text = Core.Licensing.License.CurrentLicence.ApplicationFullName;
      lblDBVersion.Text = Core.Versions.Instance.DatabaseVersion;
      lblWWWVersion.Text = Core.Licensing.License.ApplicationVersionFull;
      lblLicensedUntil.Text = Core.Licensing.License.CurrentLicence.DisplayExpireDate;
      // A MaintenanceDate of DateTime.MinValue yields an empty label, which the check near the end
      // replaces with its fallback text.
      lblSupportUntil.Text = Core.Licensing.License.CurrentLicence.MaintenanceDate != DateTime.MinValue ? Core.Licensing.License.CurrentLicence.MaintenanceDate.ToShortDateString() : string.Empty;
      lblAuthorizedUser.Text = Core.Licensing.License.CurrentLicence.Customer;
      // An expiry date at or before the current time shows the expired notice in bold red;
      // otherwise the notice is hidden.
      if (Core.Licensing.License.CurrentLicence.ExpireDate <= DateTime.Now)
      {
        lblLicenseExpired.Text = _["LICENSING_LicenseProvider_LicenseException2"];
        lblLicenseExpired.Visible = true;
        lblLicenseExpired.ForeColor = Color.Red;
        lblLicenseExpired.Font.Bold = true;
      }
      else
        lblLicenseExpired.Visible = false;
      StringBuilder stbLicensedSubsystems = new StringBuilder();
      Hashtable htNamedUsers;
      // Only the subsystem with id "contacts" is counted. Its line reads "named users / used", for
      // example "25 / 7", with "0" when the usage table has no lowercase key for it. The loop
      // stops at the first match; without a match the label stays empty and gets its fallback.
      foreach (Core.Licensing.Subsystem subsystem in Core.Licensing.License.CurrentLicence.AllowedSubSystems)
      {
        // toto je hardcode
        if (subsystem.Id == "contacts")
        {
          htNamedUsers = (Hashtable)Core.DataLayer.Security.GetNumberUsedSubsystems();
          stbLicensedSubsystems.Append(    subsystem.NamedUsers );
          stbLicensedSubsystems.Append( " / " );
          stbLicensedSubsystems.Append( (htNamedUsers.ContainsKey(subsystem.Id.ToLower()) ) ? htNamedUsers[subsystem.Id.ToLower()].ToString() : "0" );
          break;
        }
      }

      lblLicensesCount.Text = stbLicensedSubsystems.ToString();
      // These checks run after every field is set, so an empty value from the license is shown as
      // readable text.
      if (lblAuthorizedUser.Text == string.Empty)
        lblAuthorizedUser.Text = ASPNetPortal._.__["ABOUT_SystemInfo_AuthorizedUser_UNKNOWN"];
      if (lblLicensedUntil.Text == string.Empty)
        lblLicensedUntil.Text = ASPNetPortal._.__["ABOUT_SystemInfo_LicensedUntil_UNLIMITED"];
      if (lblSupportUntil.Text == string.Empty)
        lblSupportUntil.Text = ASPNetPortal._.__["ABOUT_SystemInfo_SupportUntil_NOTINCLUDED"];
      if (lblLicensesCount.Text == string.Empty)
        lblLicensesCount.Text = ASPNetPortal._.__["ABOUT_SystemInfo_LicensesCount_UNKNOWN"];
      if (lblDBVersion.Text == string.Empty)
        lblDBVersion.Text = ASPNetPortal._.__["ABOUT_SystemInfo_DatabaseVersion_UNKNOWN"];
      base.OnPreRender(e);
    }
  }
}
