/*
 * Handler signature for item deletion events that carry SuperListingControlItemsDeleteEventArgs.
 */
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
	public delegate void SuperListingControlItemsDeleteEventHandler(object sender, SuperListingControlItemsDeleteEventArgs e);
}
