/*
 * Handler signature for events that supply additional item info through
 * SuperListingControlAdditionalItemInfoEventArgs.
 */
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
	public delegate void SuperListingControlAdditionalItemInfoEventHandler(object sender, SuperListingControlAdditionalItemInfoEventArgs e);
}
