/*
 * Edit-item handler that receives a suggested index and item event args, and returns an int.
 */
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
	public delegate int SuperListingControlEditItemEventHandler(object sender, int SuggestedIndex, SuperListingControlItemEventArgs e);
}
