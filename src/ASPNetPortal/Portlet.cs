/*
 * Gives portal user controls lazy access to the PortalSettings stored in
 * Page.Items["portalSettings"] on first read, a PortalSecurity1 created per control, and an export
 * sheet name that stays "Export" while null.
 */
namespace ASPNetPortal {
	using System.Web;

	using Dorledex;

	public class Portlet : System.Web.UI.UserControl {

		PortalSettings _portalSettings = null;
		private string _excelSheetName;
		
		public Portlet() {
			PortalSec = new PortalSecurity1();
		}

		public PortalSettings portalSettings {
			get {
				if (_portalSettings == null)
					_portalSettings = (PortalSettings)this.Page.Items["portalSettings"];
				
				return _portalSettings;
			}
		}

		public PortalSecurity1 PortalSec;

		public string excelSheetName {
			get {
				if(_excelSheetName == null)
					_excelSheetName = "Export";

				return _excelSheetName;
			}
			set{
				_excelSheetName = value;
			}
		}

	}

}
