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
		/// Converts conventional string to JavaScript string. Backslashes, quotes, markup characters
		/// and control characters become \uXXXX escapes, so the result can stand in a single- or
		/// double-quoted literal, in a script block or in an HTML attribute.
		/// </summary>
		/// <param name="stringToReplace">String to use for convert.</param>
		/// <returns>String as JavaScript string.</returns>
		public static string ConvertToJScriptString(string stringToReplace)
		{
			System.Text.StringBuilder newString = new System.Text.StringBuilder();
			if (!ASPNetPortal.Functions.IsEmptyString(stringToReplace))
				foreach (char c in stringToReplace)
				{
					// Control characters are those below U+0020. U+2028 and U+2029 end a line in
					// older JavaScript, so left raw they would break a string literal.
					if (c == '\\' || c == '\'' || c == '"' || c == '<' || c == '>' || c == '&' || c < ' ' || c == '\u2028' || c == '\u2029')
						newString.AppendFormat("\\u{0:x4}", (int)c);
					else
						newString.Append(c);
				}
			return newString.ToString();
		}
	}
}
