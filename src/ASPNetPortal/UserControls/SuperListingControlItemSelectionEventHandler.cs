/*
 * Handler signature for item selection events that carry
 * SuperListingControlItemSelectionEventArgs.
 */
namespace ASPNetPortal.UserControls
{
	public delegate void SuperListingControlItemSelectionEventHandler(object sender, SuperListingControlItemSelectionEventArgs e);
}
