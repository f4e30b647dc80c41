// Stand-in for the Telerik RadGrid web control, written from its one caller (CRMGrid, which only derives from
// it): a data grid rendering its bound data as an HTML table, as the framework's DataGrid does.
namespace Telerik.WebControls
{
	public class RadGrid : System.Web.UI.WebControls.DataGrid
	{
	}
}
