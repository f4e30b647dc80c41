/*
 * Handler signature for item swap events that carry SuperListingControlItemsSwapEventArgs.
 */
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
	public delegate void SuperListingControlItemsSwapEventHandler(object sender, SuperListingControlItemsSwapEventArgs e);
}
