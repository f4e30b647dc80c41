/*
 * Relays each request made to this page to a map handler URL, copying method, content type, query
 * string and body, then writes the handler's content type and response body back to the client.
 * The handler URL is fetched once from a map report web service at the address in the
 * MapReportServiceUrl app setting and cached in a static field. A lock makes concurrent first
 * requests wait for one lookup instead of each querying the service. Page_Load runs through the
 * Load event wired in InitializeComponent.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.IO;
using System.Net;
using System.Configuration;

namespace TALTERIA.CRM.Dorledex
{
	public class MapProxy : System.Web.UI.Page
	{
		static string m_HandlerUrl = null;
		static object m_SyncRoot = new object();
		public static string Url
		{
			get
			{
				return ASPNetPortal.Functions.GetCurrentFullURL + @"/MapProxy.aspx";
			}
		}

		private static string HandlerUrl
		{
			get
			{
				lock (m_SyncRoot)
				{
					// A null value means not fetched yet; if GetHandlerUrl throws, the field stays
					// null and the next request tries again.
					if (m_HandlerUrl == null)
					{
						MapService.Service service = new TALTERIA.CRM.Dorledex.MapService.Service();
						service.Url = ConfigurationSettings.AppSettings["MapReportServiceUrl"];
						m_HandlerUrl = service.GetHandlerUrl();
					}
					return m_HandlerUrl;
				}
			}
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.Response.Clear();
			
			// Request.Url.Query keeps its leading '?', so the query string is appended unchanged.
			WebRequest request = WebRequest.Create(
				HandlerUrl + this.Request.Url.Query);
			
			request.Method = this.Request.HttpMethod;
			request.ContentType = this.Request.ContentType;


			byte[] buff = new byte[this.Request.InputStream.Length];
			int i = 0;
			using (Stream readStream = this.Request.InputStream)
			{
				while ( i < buff.Length)
					i += readStream.Read(buff,i,buff.Length - i);
				readStream.Close();
			}
			// Requests with an empty body never open the outgoing request stream.
			if (buff.Length > 0)
			{
				using (Stream writeStream = request.GetRequestStream())
				{
					writeStream.Write(buff, 0, buff.Length);
					writeStream.Close();
				}
			}

			WebResponse response = request.GetResponse();
			this.Response.ContentType = response.ContentType;

			using (Stream readStream = response.GetResponseStream())
			{
				// A length of -1 means unknown, so the whole stream is copied through memory
				// instead.
				if (response.ContentLength >= 0)
				{
					buff = new byte[response.ContentLength];
					i = 0;
					while ( i < buff.Length)
					{
						int read = readStream.Read(buff, i, buff.Length - i);
						if (read == 0)
							break;
						i += read;
					}
				}
				else
				{
					using (MemoryStream memoryStream = new MemoryStream())
					{
						readStream.CopyTo(memoryStream);
						buff = memoryStream.ToArray();
					}
				}
				readStream.Close();
			}
			this.Response.BinaryWrite(buff);

		}

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
