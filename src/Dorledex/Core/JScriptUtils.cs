using System;
using System.Web;
using System.Resources;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Talteria.CRM.Core.Localization;

namespace Dorledex.Core
{
	/// <summary>
	/// Provides support method for manipulating with JavaScript sources.
	/// </summary>
	public class JScriptUtils
	{
		/// <summary>
		/// Class ctor.
		/// </summary>
		public JScriptUtils()
		{
		}

		/// <summary>
		/// Converts conventional string to JavaScript string.
		/// </summary>
		/// <param name="stringToReplace">String to use for convert.</param>
		/// <returns>String as JavaScript string.</returns>
		public static string ConvertToJScriptString(string stringToReplace)
		{
			string newString = string.Empty;
			if (!ASPNetPortal.Functions.IsEmptyString(stringToReplace))
				newString = stringToReplace.Replace("\\","\\\\").Replace("'","\\'").Replace("\r","\\r").Replace("\n","\\n");
			return newString;
		}
	}
}
