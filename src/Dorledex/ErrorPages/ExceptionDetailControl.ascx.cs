/*
 * Renders the details of a failed request from the context the host page puts into
 * LastHttpCurrentContext. That context must be set before Load and before MailContent,
 * ExceptionHeader or StactTrace is read, since all three read from it. Exception takes the
 * context's last error and steps one level into its inner exception. StactTrace walks the chain
 * from there into HTML and keeps the result, and MailContent joins ExceptionHeader and StactTrace
 * into one block. On Load the exception is passed on to the child StackTraceControl.
 */
namespace Dorledex.ErrorPages
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using ASPNetPortal;

	/// <summary>
	///		Summary description for ExceptionDetail.
	/// </summary>
	public class ExceptionDetailControl : System.Web.UI.UserControl
	{
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#region module level variables
		/// <summary>
		/// Exception
		/// </summary>
		System.Exception _Exception;

		/// <summary>
		/// get last error 
		/// </summary>
		System.Exception Exception
		{
			// Read fresh on every access from the kept context; for an outer error wrapping a
			// SqlException the result is the SqlException.
			get 
			{
				System.Exception lastError = LastHttpCurrentContext.Server.GetLastError();
				return lastError == null || lastError.InnerException == null ? lastError : lastError.InnerException;
			}
			set 
			{
				_Exception = value;
			}
		}

		HttpContext _LastCurrentHttpContext = null;

		/// <summary>
		/// get or set last http context
		/// </summary>
		public HttpContext LastHttpCurrentContext
		{
			get
			{
				return _LastCurrentHttpContext;
			}
			set
			{
				_LastCurrentHttpContext = value;
			}
		}
		
		string _StactTrace = string.Empty;
		/// <summary>
		/// Get StactTrace
		/// </summary>
		public string StactTrace 
		{
			get
			{
				// An empty string marks the text as not built yet; with no error it stays empty
				// and the walk is simply repeated.
				if (_StactTrace != string.Empty) return _StactTrace; 

				System.Exception exc = Exception;
				while (exc !=null)
				{
					// Writes the type name and message, both HTML-encoded, then the stack trace
					// with CRLF turned into <br />; a System.Exception with message a<b starts
					// '[Exception: <b>System.Exception - a&lt;b</b>]<br />'.
					_StactTrace += string.Format("[Exception: <b>{2} - {0}</b>]<br />{1}"
								  ,HttpUtility.HtmlEncode(exc.Message)
								  ,exc.StackTrace == null ? string.Empty  : HttpUtility.HtmlEncode(exc.StackTrace.ToString()).Replace("\r\n","<br />")
								  ,HttpUtility.HtmlEncode(exc.GetType().FullName) );
					// The walk starts at the already unwrapped exception, so the outermost wrapper
					// is never listed; entries are separated by a blank line.
					exc = exc.InnerException;
					if (exc != null)
						_StactTrace += "<br /><br />";
				}
				return _StactTrace;
			}
		}


		/// <summary>
		/// Create mailContent content
		/// </summary>
		public string MailContent
		{
			get
			{
				return @"
              " + ExceptionHeader + @"
              <br />
              <b>StackTrace:</b>
              <br /><br />
              " + StactTrace;
			}
		}

		/// <summary>
		/// Create MailsExc header
		/// </summary>
		public string ExceptionHeader
		{
			get 
			{
				// Every value is HTML-encoded, and Convert.ToString turns a missing referrer into
				// an empty cell instead of failing.
				string result = @"
          <table cellpadding='0' cellspacing='0'>
          <tr>
            <td nowrap valign='top'><b>" + ErrorTranslation.GetTranslation("ErrorPage_UserName") + @"</b></td>
            <td>&nbsp;&nbsp;</td>
            <td>" + HttpUtility.HtmlEncode(LastHttpCurrentContext.User.Identity.Name) + @"</td>  
          </tr>
          <tr>
            <td nowrap valign='top'><b>" + ErrorTranslation.GetTranslation("ErrorPage_PCName") + @"</b></td>
            <td>&nbsp;&nbsp;</td>  
            <td>" + HttpUtility.HtmlEncode(LastHttpCurrentContext.Server.MachineName) + @"</td>
          </tr>
          <tr>
            <td nowrap valign='top'><b>" + ErrorTranslation.GetTranslation("ErrorPage_File") + @"</b></td>
            <td>&nbsp;&nbsp;</td>  
            <td>" + HttpUtility.HtmlEncode(LastHttpCurrentContext.Request.PhysicalPath) + @"</td>  
          </tr>
          <tr>
            <td nowrap valign='top'><b>" + ErrorTranslation.GetTranslation("ErrorPage_URLAddress") + @"</b></td>
            <td>&nbsp;&nbsp;</td>  
            <td>" + HttpUtility.HtmlEncode(Convert.ToString(LastHttpCurrentContext.Request.Url)) + @"</td>  
          </tr>
          <tr>
            <td nowrap valign='top'><b>" + ErrorTranslation.GetTranslation("ErrorPage_URLAddressBefore") + @"</b></td>
            <td>&nbsp;&nbsp;</td>  
            <td>" + HttpUtility.HtmlEncode(Convert.ToString(LastHttpCurrentContext.Request.UrlReferrer)) + @"</td>
          </tr>
          </table>";
                return result;
			}
		}

		

		#endregion

		#region events
		private void Page_Load(object sender, System.EventArgs e)
		{    
			// Runs after the page's Load has set LastHttpCurrentContext.
			StactTraceControl.Exception = Exception;
		}
		#endregion

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
		}

		#region Web Form Designer generated code
		protected StackTraceControl StactTraceControl;
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		#endregion
	}
}
