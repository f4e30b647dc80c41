using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.Security;
using System.Web.UI.HtmlControls;

namespace Dorledex.DHTMLEditor
{
	/// <summary>
	///	Renders a client-side DHTML Editor for management of content
	/// </summary>
	public class HtmlEditorWebControl : ASPNetPortal.HtmlEditorWebControl
	{
		/// <summary>
		/// Adds nothing to the base editor control; it only exposes it under this namespace.
		/// </summary>
		public HtmlEditorWebControl() {} 
	}
}
