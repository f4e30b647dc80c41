using System;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;

namespace Dorledex.Core
{
	public class StringFunctions
	{
		public StringFunctions(){}

		public static bool IsEmptyString(string checkedString)
		{
			if(checkedString != null && checkedString.Trim().Length > 0)
				return false;
			else
				return true;
		}

		/// <summary>
		/// Decode and trim string datas, which was sent from form by method "GET"
		/// </summary>
		/// <param name="s">decoded and trimmed string</param>
		/// <returns>decode and trimmed string</returns>
		/// <remarks>used method HttpUtility.UrlDecode</remarks>
		public static string DecodeAndTrimStringDatas(string s)
		{
			return DecodeAndTrimStringDatas(s, Encoding.UTF8);
		}

		/// <summary>
		/// Decode and trim string datas, which was sent from form by method "GET"
		/// </summary>
		/// <param name="s">decoded and trimmed string</param>
		/// <param name="enc">Encoding</param>
		/// <returns>decode and trimmed string</returns>
		/// <remarks>used method HttpUtility.UrlDecode</remarks>
		public static string DecodeAndTrimStringDatas(string s, Encoding enc)
		{
			if (s != null)
				return HttpUtility.UrlDecode(s, enc).Trim();
			else
				return string.Empty;
		}

		public static string TrimString(string stringToTrim)
		{
			if(stringToTrim != null)
				return stringToTrim.Trim();
			else
				return null;
		}

		/// <summary>
		/// Trim and encode for HTML
		/// </summary>
		public static string TrimStringToSpecifiedLength(string trimmedString, int lengthOfString)
		{
			// A value that is wholly one HTML entity, such as "&amp;", is encoded without being
			// shortened.
			if(!Regex.IsMatch(trimmedString,"^[&].+[;]$"))
			{
				// to check, if starts with "&" and ends with ";", became now trimmedString is with
				// HTML codes. If exits some decodings, that wrong.
				string longString = HttpUtility.HtmlDecode(trimmedString);
				if(longString.Length > lengthOfString)
				{
					trimmedString = longString;
	
					// The result is lengthOfString characters including the "...". A
					// lengthOfString below 3 makes Substring throw.
					string returnString = trimmedString.Substring( 0, (lengthOfString-3));
					returnString += "...";
					return HttpUtility.HtmlEncode(returnString);
				}
			}
			return HttpUtility.HtmlEncode(trimmedString);
		}

		public static string FilterSearchedText(string searchedString)
		{
			string resultString = searchedString;

			// Same as SqlFunctions.FilterSearchedText; "[" must stay first.
			string[] characters = {"[", "'","%" ,"_", "-", "^", "/", ".", ";", "=", "~", "|", "<", ">", "@", "&", "*"};

			foreach(string ch in characters)
				if (resultString.IndexOf(ch) > -1)
					if (ch =="'")
						resultString = resultString.Replace(ch, ch + ch);
					else
						resultString = resultString.Replace(ch, "[" + ch + "]");

			return resultString;
		}
		
		/// <summary>
		/// Replace CRLF (Enters) to &lt;br&gt;
		/// </summary>
		public static string ReplaceCRLFtoBR(string checkedString)
		{
			string s = string.Empty;
			for (int i = 0; i < checkedString.Length ; i++)
			{
				char c = char.Parse(checkedString.Substring(i , 1));
				// Each character is replaced on its own, so "\r\n" gives two <BR> tags.
				if (c == '\r' || c == '\n')
					s += "<BR>";
				else
					s += c.ToString();
			}
			return s;
		}
	}
}
