/*
 * Forwards each request to a map handler and relays its answer. The handler's base URL is asked
 * once from the map web service at the configured MapReportServiceUrl and kept in a static field.
 * Page_Load appends this request's query string to it, copies the HTTP method, content type and
 * body, and writes the handler's content type and bytes back as this page's response.
 */
namespace Talteria.CRM.Dorledex
{
  using System;
  using System.Web;
  using System.Web.UI.WebControls;
  using System.Web.UI.HtmlControls;
  using System.Configuration;
  using System.IO;
  using System.Net;

  using Talteria.CRM.Dorledex.MapService;

  public class MapProxy : System.Web.UI.Page
  {
    public static String Url
    {
      get
      {
        return ASPNetPortal.Functions.GetCurrentFullURL + "/MapProxy.aspx";
      }
    }

    private static String m_HandlerUrl = null;
    private static Object m_SyncRoot = new object();
    private static String HandlerUrl
    {
      get
      {
        // The lock lets only one request ask the service; every later request reuses the stored
        // URL while the process lives.
        lock (m_SyncRoot)
        {
          if (m_HandlerUrl == null)
          {
            MapService.Service service = new MapService.Service();
            service.Url = ConfigurationSettings.AppSettings["MapReportServiceUrl"];
            m_HandlerUrl = service.GetHandlerUrl();
          }
          return m_HandlerUrl;
        }
      }
    }

    private void Page_Load(object sender, System.EventArgs e)
    {
      // Clearing first means only the relayed bytes go out.
      Response.Clear();

      //Spojeni ruznych paramtru
      WebRequest request = WebRequest.Create(HandlerUrl + Request.Url.Query);

      //Kopirovani stareho requestu

      request.Method = Request.HttpMethod;
      request.ContentType = Request.ContentType;
      // The loop repeats because Read may return fewer bytes than asked; the buffer is sized from
      // the body's Length.
      byte[] requestBytes = new Byte[Request.InputStream.Length];
      using (Stream rs = Request.InputStream)
      {
        for (int i = 0; i < requestBytes.Length; )
          i += rs.Read(requestBytes, i, requestBytes.Length - i);
        rs.Close();
      }

      // A request stream is opened only when there is a body, so an empty request sends none.
      if (requestBytes.Length > 0)
      {
        using (Stream ws = request.GetRequestStream())
        {
          ws.Write(requestBytes, 0, requestBytes.Length);
          ws.Close();
        }
      }
      //Konec kopirovani requestu

      //Ziskani reponsu
      WebResponse response = request.GetResponse();
      Response.ContentType = response.ContentType;
      byte[] responseBytes;
      MemoryStream responseBuffer = new MemoryStream();


      using (Stream rs = response.GetResponseStream())
      {
        byte[] chunk = new Byte[4096];
        int read;
        // Chunks of 4096 bytes are collected until Read returns 0, then sent as one block.
        while ((read = rs.Read(chunk, 0, chunk.Length)) > 0)
          responseBuffer.Write(chunk, 0, read);
        responseBytes = responseBuffer.ToArray();
        rs.Close();
      }

      Response.BinaryWrite(responseBytes);
      //Konec ziskani reponsu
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
    ///		Required method for Designer support - do not modify
    ///		the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {    
      this.Load += new System.EventHandler(this.Page_Load);
    }
    #endregion
  }
}
