/*
 * Web service that forwards workflow requests to the portal's WFEngine. RunWFProcess passes its
 * arguments through and returns the engine's result unchanged. RunWFEngine first writes the
 * current Windows identity name to a text file, ignoring I/O and access errors. It then writes
 * event log entries under the WorkFlow source, with the current time, before and after running the
 * engine.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Security.Principal;
using System.Web;
using System.Web.Services;
using ASPNetPortal.Components;
using System.IO;

namespace WebService
{
	/// <summary>
	/// Summary description for WorkFlow.
	/// </summary>
	public class WorkFlow : System.Web.Services.WebService
	{
		public WorkFlow()
		{
			//CODEGEN: This call is required by the ASP.NET Web Services Designer
			InitializeComponent();
		}

		#region Component Designer generated code
		
		//Required by the Web Services Designer 
		private IContainer components = null;
				
		private void InitializeComponent()
		{
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);		
		}
		
		#endregion

		[WebMethod]
		public bool RunWFProcess(int iTemplId, string strWFProcName, string strURL, int iIdVarUser, int iIdCreator)
		{
			return ASPNetPortal.Components.WorkFlow.WFEngine.RunWFProcessExternaly(iTemplId,strWFProcName,strURL,iIdVarUser,iIdCreator);
		}
        [WebMethod]
        public void RunWFEngine()
        {
            try
            {
                // Failures to create or write the file are swallowed, so they do not stop the
                // engine run below.
                using (System.IO.StreamWriter sw = File.CreateText("c:\\pokus.txt"))
                {
                    sw.WriteLine(WindowsIdentity.GetCurrent().Name);
                    sw.Close();
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            // The two entries bracket the engine run, so a missing second entry shows the run did
            // not return normally.
            EventLog.WriteEntry("WorkFlow", "RunWFEngine ve webservice pred:\n" + DateTime.Now.ToString());
            ASPNetPortal.Components.WorkFlow.WFEngine.RunWFEngine();
            EventLog.WriteEntry("WorkFlow", "RunWFEngine ve webservice po:\n" + DateTime.Now.ToString());
        }
	}
}
