using System.ComponentModel;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using Talteria.CRM.Core.Soap;

namespace Talteria.CRM.Dorledex.WebService
{
	/// <summary>
	/// The namespace URI identifies the SOAP contract, and generated client proxies are bound to
	/// it.
	/// </summary>
	[WebService(Namespace="http://talteria.example/Services/CTICaller.asmx")]
	public class CTICaller : System.Web.Services.WebService
	{
		public CTICaller()
		{
			//CODEGEN: This call is required by the Web Services Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		//Required by the Web Services Designer
		private IContainer components = null;
				
		/// <summary>
		/// The InitializeComponent() required method for supporting the Web Services Designer.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		
		/// <summary>
		/// The Dispose method is called by the .NET framework
		/// to cleanup the Web service component.
		/// </summary>
		/// <param name="disposing">Specifies whether the Dispose method has been called.</param>
		protected override void Dispose(bool disposing)
		{
			// components is never assigned here, so only the base dispose does any work.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

        /// <summary>
        /// Sets CTI ivr status
        /// </summary>
        /// <param name="status"></param>
        /// <param name="userID"></param>
		[DebuggingAttribute,WebMethod(true),]
		public void SetCTIisInstalled(bool status, int userID)
		{            			
            // WebMethod(true) enables session state for this call. The status changes for the
            // userID argument, not for the session's user.
            CallCentrum.CTICaller.CTIStatus.SetEnabled(userID, status);
		}
	}
}
