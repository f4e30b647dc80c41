/*
 * Update-item handler that receives the edited index and item event args, and returns an int.
 */
using System.Web.UI;

namespace ASPNetPortal.UserControls
{
	public delegate int SuperListingControlUpdateItemEventHandler(object sender, int EditedIndex, SuperListingControlItemEventArgs e);
}
