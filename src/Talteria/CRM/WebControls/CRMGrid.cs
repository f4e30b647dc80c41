/*
 * Subclass of RadGrid whose constructor only calls the base constructor.
 */
using System.Web.UI;
using Telerik.WebControls;

namespace Talteria.CRM.WebControls
{
	public class CRMGrid : RadGrid
	{
		public CRMGrid() : base()
		{
		}
	}
}
