namespace Dorledex.ErrorPages
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		Summary description for TraceStackControl.
	/// </summary>
	public class StackTraceControl : System.Web.UI.UserControl
	{
	    #region Properties

        #region Public properties

	    private Exception _Exception;		
        /// <summary>
        /// Get or Set Exception
        /// </summary>
        public Exception Exception
        {
            get
            {
                // Set by ExceptionDetailControl during its Load.
                return _Exception;
            }
            set
            {
                _Exception = value;
            }
        }

        private string _StactTrace = string.Empty;
        /// <summary>
        /// Get StactTrace
        /// </summary>
        public string StactTrace 
        {
            get
            {
                // Cached after the first build. A null Exception gives an empty string, which is
                // rebuilt on each read.
                if (_StactTrace != string.Empty) return _StactTrace; 

                System.Exception exc = Exception;
                while (exc !=null)
                {
                    // Same markup as ExceptionDetailControl.StactTrace: HTML-encoded, with line
                    // breaks as <br />.
                    _StactTrace += string.Format("[Exception: <b>{2} - {0}</b>]<br />{1}"
                        ,HttpUtility.HtmlEncode(exc.Message)
                        ,exc.StackTrace == null ? string.Empty  : HttpUtility.HtmlEncode(exc.StackTrace.ToString()).Replace("\r\n","<br />")
                        ,HttpUtility.HtmlEncode(exc.GetType().FullName) );
                        // Walks from the given exception inward through InnerException.
                        exc = exc.InnerException;
                    if (exc != null)
                        _StactTrace += "<br /><br />";
                }
                return _StactTrace;
            }
        }
        #endregion

        #endregion

		#region Handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
			
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender (e);
		}
		#endregion
		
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
