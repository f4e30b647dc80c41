/*
 * Re-exposes the Coral DepartmentChooser control under the Dorledex namespace without adding or
 * overriding any behavior.
 */
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using ASPNetPortal;
using TALTERIA.CRM.Core;

namespace TALTERIA.CRM.Dorledex.Components.UserControls
{
	public class DepartmentChooser : TALTERIA.CRM.Coral.Components.UserControls.DepartmentChooser
    {
        public DepartmentChooser()
        {
        }
    }
}
