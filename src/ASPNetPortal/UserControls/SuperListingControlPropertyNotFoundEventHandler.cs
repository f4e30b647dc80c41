/*
 * Handler for property-not-found events that returns an object built from
 * SuperListingControlPropertyNotFoundEventArgs.
 */
namespace ASPNetPortal.UserControls
{
	public delegate object SuperListingControlPropertyNotFoundEventHandler(object sender, SuperListingControlPropertyNotFoundEventArgs e);
}
