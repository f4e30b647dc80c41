/*
 * Handler signature for item events that carry SuperListingControlItemEventArgs.
 */
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
	public delegate void SuperListingControlItemEventHandler(object sender, SuperListingControlItemEventArgs e);

}
