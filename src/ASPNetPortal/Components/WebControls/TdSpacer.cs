/*
 * Renders the base WebControl element, a span by default, and then a fixed table cell with an 11
 * by 17 spacer image from the current images folder. It is therefore only valid inside a table
 * row.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
	/// <summary>
	/// Summary description for TdSpacer.
	/// </summary>
	public class TdSpacer : WebControl
	{
		public TdSpacer()
		{
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);
			writer.WriteLine("<td valign=\"middle\" class=\"spacer\"><img src=\"" + Dorledex.Functions.GetCurrentImagesFolder + "/space.gif\" border=\"0\" width=\"11\" height=\"17\"></td>");
		}
	}
}
