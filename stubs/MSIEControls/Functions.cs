// Stand-in for MSIEControls.Functions of the MSIEControls library: the helpers that the portal calls.
using System;
using System.Web;

namespace MSIEControls
{
	public class Functions
	{
		/// <summary>Scheme, host, port and application path of the current request, without a
		/// trailing slash ("http://host:8080" or "http://host/app"), for callers to append "/path".</summary>
		public static string GetCurrentFullURL
		{
			get
			{
				HttpRequest request = HttpContext.Current.Request;
				return request.Url.GetLeftPart(UriPartial.Authority) + (request.ApplicationPath.Length == 1 ? string.Empty : request.ApplicationPath);
			}
		}
	}
}
