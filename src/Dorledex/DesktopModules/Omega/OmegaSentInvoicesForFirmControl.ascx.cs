/*
 * Loads the invoices of one firm for the date range chosen in the search criteria control, lists
 * them in a super listing control and fills three pairs of count and amount labels. The invoice
 * array is fetched once per control instance through the DataSource property and is then reused by
 * both the listing and the totals loop. DataBind and the criteria control's search click both lead
 * into BindData. The listing asks Control_PropertyNotFound for the computed state column.
 */
namespace Dorledex.DesktopModules.Omega
{
	using System;
	using System.Web;
	using System.Web.SessionState;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using ASPNetPortal.UserControls;
	using ASPNetPortal.Components.DataSource;

	using global::Omega.Services;
	using global::Omega.Entities;
	using global::Contacts.Entities;
	using global::Omega.Entities.Criterion;
	using global::Omega.Entities.Criterion.Filter;

	using global::Pharma.Services;
	using global::Pharma.Entities;

	using global::Ixleria.Torlafen.Contacts.Support;

	using Dorledex.Components;
	using Dorledex;

	/// <summary>
	///		Shows the invoices sent to a firm together with their totals.
	/// </summary>
	public class OmegaSentInvoicesForFirmControl : ASPNetPortal.PortalModuleControl
	{
		protected InvoiceSearchCriteria InvoiceSearchCriteriaControl;
		protected SuperListingControl SentInvoicesReview;
		protected System.Web.UI.WebControls.Label InvoicingAllNumber;
		protected System.Web.UI.WebControls.Label InvoicingAllAmount;
		protected System.Web.UI.WebControls.Label InvoicingOutstandingNumber;
		protected System.Web.UI.WebControls.Label InvoicingOutstandingAmount;
		protected System.Web.UI.WebControls.Label InvoicingCondemnationNumber;
		protected System.Web.UI.WebControls.Label InvoicingCondemnationAmount;

		/// <summary>
		/// Firm whose invoices are loaded; it must be set before the first bind, because DataSource
		/// reads it on first access.
		/// </summary>
		private Guid _IdFirm;

		public NullableDateTime SearchFrom
		{
			get
			{
				return InvoiceSearchCriteriaControl.SearchFrom;
			}
		}

		public NullableDateTime SearchTo
		{
			get
			{
				return InvoiceSearchCriteriaControl.SearchTo;
			}
		}

		/// <summary>
		/// Cached result of the invoice query; null means it has not been fetched yet, after which
		/// the getter stores and returns the same array.
		/// </summary>
		Invoice[] _DataSource = null;
		private Invoice[] DataSource
		{
			get
			{
				if(_DataSource != null)
					return _DataSource;

                _DataSource = InvoiceServices.GetInvoiceForFirm(this.IdFirm, SearchFrom, SearchTo);

				return _DataSource;
			}
		}

		public Guid IdFirm
		{
			get { return _IdFirm; }
			set { _IdFirm = value; }
		}

		#region event handlers

		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#endregion


		public override void DataBind()
		{
			// A hidden control skips both the invoice query and the binding of its children.
			if(!Visible) return;
	
			BindData();

			base.DataBind();
		}

		protected void BindData()
		{
			SentInvoicesReview.DataSource = DataSource;
			SentInvoicesReview.DataBind();

			int numberOutstanding = 0;
			decimal amountOutstanding = 0;
			int numberCondemnate = 0;
			decimal amountCondemnate = 0;
			int allN = 0;
			decimal amountN = 0;

			// Outstanding counts unpaid and partially paid invoices with their remaining ToBePaid,
			// overdue is the subset of those whose due date has already passed, and the overall
			// total uses the full Amount. For example, an unpaid invoice of 100 due yesterday with
			// 100 still to pay, plus a paid invoice of 50, give all 2 / 150, outstanding 1 / 100
			// and overdue 1 / 100.
			foreach(Invoice invoice in DataSource)
			{
				if (invoice.InvoiceState == EnumInvoiceState.UnPaid || invoice.InvoiceState == EnumInvoiceState.PartiallyPaid)
				{
					numberOutstanding++;
					amountOutstanding += invoice.ToBePaid;
				}

				if (invoice.InvoiceState == EnumInvoiceState.UnPaid || invoice.InvoiceState == EnumInvoiceState.PartiallyPaid)
					if (invoice.DueDate < DateTime.Now)
					{
						numberCondemnate++;
						amountCondemnate += invoice.ToBePaid;
					}

				allN++;
				amountN += invoice.Amount;
			}


			InvoicingAllNumber.Text = allN.ToString();
			// The "n" format adds group separators and two decimals in the current culture; an
			// empty list shows zeros.
			InvoicingAllAmount.Text = amountN.ToString("n");

			InvoicingOutstandingNumber.Text = numberOutstanding.ToString();
			InvoicingOutstandingAmount.Text = amountOutstanding.ToString("n");

			InvoicingCondemnationNumber.Text = numberCondemnate.ToString();
			InvoicingCondemnationAmount.Text = amountCondemnate.ToString("n");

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
			this.SentInvoicesReview.PropertyNotFound += new SuperListingControlPropertyNotFoundEventHandler(Control_PropertyNotFound);
			this.InvoiceSearchCriteriaControl.SearchClick +=new EventHandler(InvoiceSearchCriteriaControl_OnSearchClick);
		}
		#endregion

		#region Handlers props not found
		/// <summary>
		/// Supplies the StateName column: each of the three known invoice states maps to a fixed
		/// label, any other state yields an empty string, and every other unknown property name
		/// returns null.
		/// </summary>
		protected virtual object Control_PropertyNotFound(object source, SuperListingControlPropertyNotFoundEventArgs e)
		{
			string propertyName = e.PropertyName;
			Invoice invoice = (Invoice)e.DataSourceObjectItem;

			switch (propertyName) {
				case "StateName":
					string result=string.Empty;

					switch(invoice.InvoiceState)
					{
						case EnumInvoiceState.PartiallyPaid:
							result = "částečně zaplaceno";
							break;

						case EnumInvoiceState.UnPaid:
							result = "nezaplaceno";
							break;

						case EnumInvoiceState.Paid:
							result = "zaplaceno";
							break;
					}

					return (result);								
			}

			return null;
		}
		#endregion

		private void InvoiceSearchCriteriaControl_OnSearchClick(object sender, System.EventArgs e)
		{
			this.BindData();
		}
	}
}
