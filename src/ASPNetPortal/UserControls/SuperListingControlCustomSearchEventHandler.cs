/*
 * Custom search handler that receives the searched text and returns a string.
 */
using System.Web.UI.WebControls;

namespace ASPNetPortal.UserControls
{
	public delegate string SuperListingControlCustomSearchEventHandler(object sender, string SearchedString);
}
