/*
 * A test page whose button runs one pass of periodical invoicing. It fetches the periodical
 * invoicings due for sending and creates a one-time invoice from each. For every invoice created,
 * it prepares the invoicing email. Page_Load does nothing; OnInit wires the Load and Click
 * handlers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Coral.BO;

using Talteria.CRM.Invoicing.Services;

namespace Talteria.CRM.Dorledex.Tests
{
	/// <summary>
	/// Summary description for Tests.
	/// </summary>
	public class Tests : System.Web.UI.Page
	{
		/// <summary>
		/// The Click handler is attached in InitializeComponent, so this control must exist before
		/// OnInit runs.
		/// </summary>
		protected System.Web.UI.WebControls.Button InvoicingTest;

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// Handlers are attached before base.OnInit raises Init, so they are in place before
			// the page's later events.
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.InvoicingTest.Click+=new EventHandler(InvoicingTest_Click);
		}

		private void InvoicingTest_Click(object sender, System.EventArgs e)
		{
			DataTable dtPeriodicalInvoicings=Talteria.CRM.Invoicing.Services.PeriodicalInvoicingServices.GetPeriodicalInvoicingForSending();
			// A null or empty table ends the click with no work done.
			if (dtPeriodicalInvoicings!=null && dtPeriodicalInvoicings.Rows.Count>0)
			{
				foreach (DataRow dr in dtPeriodicalInvoicings.Rows)
				{
					// The Id is parsed through its string form, so a non-numeric value throws and
					// stops the remaining rows.
					int periodicalInvoicingID=Convert.ToInt32(dr["Id"].ToString());
					int oneTimeInvoiceID=PeriodicalInvoicingServices.CreateOneTimeInvoicigByPeriodicalInvoicing(periodicalInvoicingID);
					// Only a positive invoice ID leads to an email; zero or less skips that row.
					if (oneTimeInvoiceID>0)
					{
						string recipient=dr["Recipient"].ToString();
						// The column's text must read True or False, in any case, or Convert
						// throws a FormatException.
						bool isInternalInvoice=Convert.ToBoolean(dr["IsInternalInvoice"].ToString());
						string contactName=dr["ContactName"].ToString();
						string projectName=dr["ProjectName"].ToString();
						string cc=string.Empty;
						string bcc=string.Empty;
						string approveSubjectTemplate="Žádost o schválení interní faktury - {0} - zakázka: {1} (pravidelná fakturace)";
						string sendSubjectTemplate="Žádost o vystavení faktury - {0} - zakázka: {1} (pravidelná fakturace)";

                        // Empty strings are passed for cc and bcc.
                        PeriodicalInvoicingServices.PrepareInvoicingEmailMessage(periodicalInvoicingID, oneTimeInvoiceID, cc, bcc, recipient, isInternalInvoice);
					}
				}
			}
		}
	}
}
