using System;
using System.Data.SqlTypes;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Dorledex
{
	/// <summary>
	/// Static helpers for skins, URLs, encoding and text trimming; most members read
	/// HttpContext.Current and need a live request.
	/// </summary>
	public partial class Functions
	{
		/// <summary>
		/// Patches image's url.
		/// </summary>
		/// <param name="oldImageUrl">URL to patch.</param>
		/// <returns></returns>
		public static string PatchImageUrl(string oldImageUrl)
		{
			if (oldImageUrl == null)
				return null;
			// The whole URL is lowercased first, so "~/Images/A.gif" also matches and the result
			// is entirely lowercase.
			return oldImageUrl.ToLower().Replace("~/images", GetCurrentImagesFolder);
		}

		public static bool IsStrict
		{
			get
			{
                return true;
			}
		}

		public static string DetermineSubsystemId(Type path)
		{
			// Later checks overwrite earlier ones, so a name containing both ".portal" and
			// ".contacts" gives "contacts". The matches are plain substrings, and no match gives
			// "portal".
			string fullName = path.FullName.ToLower();
			string moduleName = "";

			if(fullName.IndexOf(".portal")>-1)
				moduleName = "portal";

			if(fullName.IndexOf(".documents")>-1)
				moduleName = "documents";

			if(fullName.IndexOf(".activities")>-1)
				moduleName = "activities";

			if(fullName.IndexOf(".contacts")>-1)
				moduleName = "contacts";

			if(fullName.IndexOf(".changemanagement")>-1)
				moduleName = "changemanagement";

			if(fullName.IndexOf(".customization")>-1)
				moduleName = "customization";

			if(fullName.IndexOf(".bugtracking")>-1)
				moduleName = "bugtracking";

			if(fullName.IndexOf(".invoicing")>-1)
				moduleName = "invoicing";
			
			if(fullName.IndexOf(".synchronization")>-1)
				moduleName = "synchronization";

			if(fullName.IndexOf(".projects")>-1)
				moduleName = "projects";

			if(moduleName=="")
				moduleName = "portal";

				return moduleName;

		}
		
		public static Control GetControlFromPageById(string ControlId, Control TopControl)
		{
			// Matches either the server ID or the ClientID. The search is depth-first and the
			// first match wins; null when nothing matches.
			if(TopControl.ID==ControlId || TopControl.ClientID == ControlId)
				return TopControl;
			else if(TopControl.HasControls())
			{
				Control Ctr;
				foreach(Control ctrl in TopControl.Controls)
				{
					Ctr = GetControlFromPageById(ControlId, ctrl);
					if(Ctr != null)
						return Ctr;
				}
				return null;
			}
			else return null;
		}
		
		public static string GetCurrentFullURL
		{
			get
			{
				return ASPNetPortal.Functions.GetCurrentFullURL;
			}
		}

		public static string GetWebServiceURLRoot
		{
			get
			{
				return GetCurrentFullURL + "/WebService/";
			}
		}
		
		public static string GetCurrentImagesFolder
		{
			get
			{
				HttpContext context = HttpContext.Current;
				// Appending "" turns a missing session value into an empty string, which then
				// falls back to DefaultStyle.
				string selectedSkin = context.Session["SelectedSkin"]+"";
				if(selectedSkin == null || selectedSkin.Length==0)
					selectedSkin = Functions.DefaultStyle;

			    return GetCurrentFullURL + "/images/" + selectedSkin;
			}
		}
		
		public static string GetCurrentPersistableURL
		{
			get
			{
				HttpContext context = HttpContext.Current;

				// Outside a request there is nothing to persist.
				if( context == null )
					return null;

				//URLs with POST request are not persisted
				if( context.Request.Form.Count > 0 )
					return null;

				string urlRoot = GetCurrentFullURL;
				// Assumes the request URI starts with GetCurrentFullURL; a root of 20 characters
				// removes exactly the first 20 characters.
				string fullRelativeURL = context.Request.Url.AbsoluteUri.Remove(0, urlRoot.Length);

				// Relative URLs of 4000 or more characters are not persisted.
				if( fullRelativeURL.Length >= 4000 )
					return null;
				return fullRelativeURL;
			}
		}

		/// <summary>
		/// Prevents script error by encoding html.
		/// </summary>
		/// <param name="c">page or user control</param>
		public static void HTMLEncode(Control c)
		{
			// For a Page or UserControl the children are encoded one by one; any other control
			// goes through HTMLEncodeControl itself.
			if(c is Page)
			{
				foreach(Control child in ((Page)c).Controls) HTMLEncodeControl(child);
			}
			else if(c is UserControl)
			{
				foreach(Control child in ((UserControl)c).Controls) HTMLEncodeControl(child);
			}
			else HTMLEncodeControl(c);
		}

		public static void HTMLEncodeControl(Control control)
		{
			// Only leaf controls are encoded, and DataGrid subtrees are skipped entirely.
			if(control.HasControls()) {
				foreach(Control child in control.Controls) 
					if(!(child is DataGrid))
						HTMLEncodeControl(child);
			}
			else HTMLEncodeWebAndHTMLControls(control);
		}

		public static void HTMLEncodeWebAndHTMLControls(Control WHControl)
		{
			// Labels from that namespace keep their text. Encoding again is not idempotent: "&"
			// becomes "&amp;", then "&amp;amp;".
			if(WHControl is Label && WHControl.GetType().Namespace !="Ixleria.Torlafen.Contacts.WebControls") //label server control
				((Label)WHControl).Text = HttpContext.Current.Server.HtmlEncode(((Label)WHControl).Text + "");
			if(WHControl is HyperLink)
				((HyperLink)WHControl).Text = HttpContext.Current.Server.HtmlEncode(((HyperLink)WHControl).Text + "");
		}

		public static string IncludeClientScriptTraceFeature
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Determines if client's browser is IE 6 or later
		/// </summary>
		/// <returns>True if client's browser is IE 6 or later</returns>
		public static bool IsUpLevelBrowser()
		{
			HttpBrowserCapabilities bc = HttpContext.Current.Request.Browser;
			// The browser name "IE" is compared case-insensitively, and its major version must be
			// 6 or more.
			bool retVal = (String.Compare(bc.Browser,  "IE", true) == 0);
			retVal &= bc.MajorVersion >= 6;
			return retVal;
		}

		/// <summary>
		/// Wrapper for HttpContext.Current.Trace.Write()
		/// </summary>
		/// <param name="category"></param>
		/// <param name="message"></param>
		public static void WriteToTrace(string category, string message)
		{			
			if(HttpContext.Current != null)
				HttpContext.Current.Trace.Write(category, message);
		}


		/// <summary>
		/// Method that registers javascript for confirm questions in pages.
		/// </summary>
		/// <param name="ctrl">Control object as source for registration.</param>
		public static void RegisterConfirmFunction(System.Web.UI.Control ctrl)
		{
			string strScript  = "\n<script language=\"JavaScript\">\n";
			strScript += "<!--\n";
			strScript += "function ConfirmAction(confirmMessage)\n";
			strScript += "{\n";
			strScript += "  if(confirm(confirmMessage))\n";
			strScript += "  {\n";
			strScript += "    return true;\n";
			strScript += "  }\n";
			strScript += "  else\n";
			strScript += "  {\n";
			strScript += "    return false;\n";
			strScript += "  }\n";
			strScript += "}\n";
			strScript += "//-->\n";
			strScript += "</script>\n";
			// The fixed key means the script is emitted once per page, however many controls call
			// this.
			ctrl.Page.RegisterClientScriptBlock("ConfirmDeleteScript", strScript);
		}	

		/// <summary>
		/// Method that repairs string before passing them to Message Box.
		/// </summary>
		/// <param name="RepairedString">String for repair.</param>
		/// <returns>Repaired string.</returns>
		public static string RepairInvalidCharactersInJSStrings(string RepairedString)
		{
			if(RepairedString!=null)
			{
				// The order matters. Control characters go first, then already-escaped quotes are
				// unescaped, then backslashes are doubled, and only then are quotes escaped. So
				// "\'" ends as "\'" and not "\\\'". A double quote becomes \'\'.
				RepairedString = Regex.Replace(RepairedString, @"[\f\n\r\t\v]",string.Empty);
				RepairedString = RepairedString.Replace(@"\'","'");
				RepairedString = RepairedString.Replace("\\\"","\"");
				RepairedString = RepairedString.Replace(@"\",@"\\");
				RepairedString = RepairedString.Replace("'","\\'");
				RepairedString = RepairedString.Replace("\"","\\'\\'");
			}
			return RepairedString;
		}

		/// <summary>
		/// Method converts Html text to plain text. The result depends on 
		/// invalid characters array that removes unnecessary string patterns.
		/// Empty string is used as replacement of the ones.
		/// </summary>
		/// <param name="htmlText">Html string for conversion.</param>
		/// <returns>A plain text that does not contain HTML tags and spaces.</returns>
		public static string ConvertHtmlToPlainText(string htmlText)
		{
			// Removes the bracket characters and the &nbsp; entity; the text between brackets
			// stays.
			string[] invalidCharacters = new string[] {"<", ">", "&nbsp;"};
			return ConvertHtmlToPlainText(htmlText, invalidCharacters);
		}

		/// <summary>
		/// Method converts Html text to plain text. The result depends on 
		/// invalid characters array that removes unnecessary string patterns.
		/// Empty string is used as replacement of the ones.
		/// </summary>
		/// <param name="htmlText">Html string for conversion.</param>
		/// <param name="invalidCharacters">Patterns of invalid characters.</param>
		/// <returns>A plain text that does not contain patterns of invalid characters.</returns>
		public static string ConvertHtmlToPlainText(string htmlText, string[] invalidCharacters)
		{
			return ConvertHtmlToPlainText(htmlText, invalidCharacters, string.Empty);
		}	

		/// <summary>
		/// Method replaces string patterns defined in invalid character array
		/// with replacement string.
		/// </summary>
		/// <param name="htmlText">Text for replacement.</param>
		/// <param name="invalidCharacters">An array of invalid html string patterns.</param>
		/// <param name="replacement">String that replaces invalid patterns in decoded html string.</param>
		/// <returns>String without invalid html string patterns.</returns>
		public static string ConvertHtmlToPlainText(string htmlText, 
			string[] invalidCharacters,
			string replacement)
		{
			// Null or empty input is returned unchanged; patterns are replaced in array order,
			// then the result is trimmed.
			if(htmlText!=null && htmlText.Length > 0)
			{
				string modifiedString = htmlText; 
						
				foreach(string original in  invalidCharacters)
					modifiedString = modifiedString.Replace(original, replacement);		
					
				modifiedString = modifiedString.Trim();
				
				return modifiedString;
			}
			else 
				return htmlText;
		}

		/// <summary>
		/// Method converts html string to plain text.
		/// Target text length can be defined in method parameters.
		/// </summary>
		/// <param name="htmlText">Html string for convertation.</param>
		/// <param name="maxLengthOfString">Maximal length of result text string.</param>
		/// <returns>String without invalid html string patterns and shorter or equal to maxLengthOfString.</returns>
		public static string ConvertHtmlToPlainText(string htmlText, int maxLengthOfString)
		{
			if(htmlText!=null && htmlText.Length > 0)
			{
				// Decoding first turns &lt; and &gt; into brackets, so they are removed too; the
				// result is encoded again when trimmed.
				htmlText = HttpUtility.HtmlDecode(htmlText);
				string resultString = ConvertHtmlToPlainText(htmlText);
				return TrimStringToSpecifiedLength(resultString, maxLengthOfString);
			}
			else
				return htmlText;
		}

		/// <summary>
		/// Method trims string to speciefied length.
		/// </summary>
		/// <param name="stringToTrim">A string that will be trimmed.</param>
		/// <param name="lengthOfString">Wanted string result length.</param>
		/// <returns>String with length equaling to lengthOfString.</returns>
		public static string TrimStringToSpecifiedLength(string stringToTrim, int lengthOfString)
		{
			if(stringToTrim!=null && stringToTrim.Length > 0)
			{
				// Text that starts with "&" and ends with ";", such as a single entity, is never
				// cut and only encoded.
				if(!Regex.IsMatch(stringToTrim, "^[&].+[;]$"))
				{
					string modifiedString = HttpContext.Current.Server.HtmlDecode(stringToTrim);
					// Length is measured on decoded text. With 10 characters and a limit of 8, the
					// result is the first 5 plus "..." = 8 before encoding. Cutting needs a limit
					// of at least 3.
					if(modifiedString.Length > 3 && modifiedString.Length > lengthOfString)
					{
						stringToTrim = modifiedString;
						string resultString = stringToTrim.Substring(0, lengthOfString - 3);
						resultString += "...";
						return HttpContext.Current.Server.HtmlEncode(resultString);
					}
				}
				return HttpContext.Current.Server.HtmlEncode(stringToTrim);
			}
			else
				return stringToTrim;
		}

		/// <summary>
		/// Method trims html string to target length. It counts with white spaces 
		/// which splits html string to words.
		/// </summary>
		/// <param name="trimmedText">Html string for trims.</param>
		/// <param name="defaultTrimmedLength">Maximal string length.</param>
		/// <returns>Html string without invalid patterns and shorter or equal to defaultTrimLength.</returns>
		public static string TrimStringWithWhiteSpaces(string trimmedText, int defaultTrimmedLength)
		{
			if(!ASPNetPortal.Functions.IsEmptyString(trimmedText))
			{
				int defaultTrimLength = defaultTrimmedLength;
				// Splits on single spaces and applies the limit per word, not to the total. With
				// limit 5, "aa bbbbbbbbbb cc" gives "aa bb...", and the words after the cut are
				// dropped.
				string[] splittedText = trimmedText.Split(new char[]{' '});
				System.Text.StringBuilder resultText = new System.Text.StringBuilder();		
			    			
				foreach(string text in splittedText)
					if(text.Length <= defaultTrimLength)
						resultText.Append(text + " ");
					else
					{
						resultText.Append(TrimStringToSpecifiedLength(text, defaultTrimLength));
						break;
					}			
				return resultText.ToString().TrimEnd(new char[]{' '});
			}
			else 
				return string.Empty;
		}

		/// <summary>
		/// Method returns string appended to committer name in activities
		/// if identification is enabled.
		/// </summary>
		public static string IdentifyName
		{
			get {return "!Oblíbený";}
		}

		public static bool IsConvertibleToInt32(string intString)
		{
			if(ASPNetPortal.Functions.IsEmptyString(intString))
				return false;
			// Any conversion failure, including format errors and overflow, gives false.
			try {int i = System.Convert.ToInt32(intString);}
			catch {return false;}
			return true;
		}


		//used by portals css
		public static string DefaultStyle 
		{
			get
			{
				return "PortalCss";
			}
		}

		public static string GetHtmlCssLinkTag
		{
			get
			{
				string icon = string.Format("<link rel=\"SHORTCUT ICON\" HREF=\"{0}\">", ASPNetPortal.Functions.GetCurrentIcon);

				HttpContext context = HttpContext.Current;
				string selectedSkin = context.Session["SelectedSkin"]+"";
				if(selectedSkin == null || selectedSkin.Length==0)
				{
					// The first request without a skin stores the default in session, so later
					// reads see it.
					context.Session["SelectedSkin"] = Functions.DefaultStyle;
					return string.Format(icon+"<LINK rel=\"stylesheet\" href=\"{0}/Style/{1}.css\" type=\"text/css\">",
						GetCurrentFullURL, Functions.DefaultStyle);
				}

				return string.Format(icon+"<LINK rel=\"stylesheet\" href=\"{0}/Style/{1}.css\" type=\"text/css\">", 
					GetCurrentFullURL, selectedSkin);
			}
		}

		public static string GetCoralHtmlCssLinkTag
		{
			get
			{
				string icon = string.Format("<link rel=\"SHORTCUT ICON\" HREF=\"{0}\">", ASPNetPortal.Functions.GetCurrentIcon);

				// Always links the same stylesheet page, whatever skin is in session.
				return string.Format(icon+"<LINK rel=\"stylesheet\" href=\"{0}/Style/PortalCss.aspx\" type=\"text/css\">", GetCurrentFullURL);
			}
		}

	}
}
