using System.Web.UI;

namespace ASPNetPortal
{
	/// <summary>
	/// Members that callers in namespace ASPNetPortal expect here; they live in Dorledex.Functions
	/// and Coral.Components.Functions.
	/// </summary>
	public partial class Functions
	{
		/// <summary>
		/// Each member only passes the call on. Behaviour changes belong in Dorledex.Functions or
		/// Coral.Components.Functions.
		/// </summary>
		public static bool IsUpLevelBrowser()
		{
			return Dorledex.Functions.IsUpLevelBrowser();
		}

		public static Control GetControlFromPageById(string controlId, Control topControl)
		{
			return Dorledex.Functions.GetControlFromPageById(controlId, topControl);
		}

		public static void HTMLEncode(Control c)
		{
			Dorledex.Functions.HTMLEncode(c);
		}

		public static string GetHtmlCssLinkTag
		{
			get { return Dorledex.Functions.GetHtmlCssLinkTag; }
		}

		public static string GetWebServiceURLRoot
		{
			get { return Dorledex.Functions.GetWebServiceURLRoot; }
		}

		/// <summary>
		/// This is the only member forwarded to Coral.Components.Functions.
		/// </summary>
		public static string GetTabTitle(int tabId)
		{
			return Coral.Components.Functions.GetTabTitle(tabId);
		}

		public static void WriteToTrace(string category, string message)
		{
			Dorledex.Functions.WriteToTrace(category, message);
		}
	}
}
