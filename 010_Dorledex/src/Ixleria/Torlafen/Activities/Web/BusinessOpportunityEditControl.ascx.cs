namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Collections;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Activities.Shared;

	/// <summary>
	/// Edits a business opportunity (Id in the query) or creates one for the customer idCustomer:
	/// name, description, phase, expected receipts and contract date. Saving goes back, or to the
	/// new opportunity's detail when there is no way back.
	/// </summary>
	public abstract class BusinessOpportunityEditControl : ActivityBaseWebUserControl
	{
		protected TextBox TextBoxName;
		protected TextBox TextBoxDescription;
		protected DropDownList DropDownListPhase;
		protected TextBox TextBoxExpectedReceipts;
		protected TextBox TextBoxExpectedContractDate;
		protected Button ButtonSave;

		private string contextString;

		/// <summary>The context ("mid=..&amp;tabID=..") the page was opened in.</summary>
		public string GetContextString
		{
			get { return contextString; }
			set { contextString = value; }
		}

		public void SetFocusToFirst()
		{
			TextBoxName.Focus();
		}

		private int EditedId
		{
			get { return Convert.ToInt32("0" + Request["Id"]); }
		}

		private void Page_Load(object sender, EventArgs e)
		{
			if (IsPostBack) return;

			DropDownListPhase.DataSource = BusinessOpportunityPhases.ListAllItems();
			DropDownListPhase.DataTextField = "Name";
			DropDownListPhase.DataValueField = "PrimaryKey";
			DropDownListPhase.DataBind();
			if (EditedId > 0)
			{
				IBusinessOpportunity bo = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(EditedId);
				TextBoxName.Text = bo.Name;
				TextBoxDescription.Text = bo.Description;
				if (DropDownListPhase.Items.FindByValue(bo.PhaseId.ToString()) != null)
					DropDownListPhase.SelectedValue = bo.PhaseId.ToString();
				TextBoxExpectedReceipts.Text = bo.ExpectedReceipts.ToString("0.##");
				TextBoxExpectedContractDate.Text = bo.ExpectedContractDate.ToShortDateString();
			}
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			int phaseId = Convert.ToInt32(DropDownListPhase.SelectedValue);
			decimal receipts = Convert.ToDecimal("0" + TextBoxExpectedReceipts.Text.Trim());
			DateTime contractDate = TextBoxExpectedContractDate.Text.Trim().Length == 0 ? DateTime.Today : DateTime.Parse(TextBoxExpectedContractDate.Text);
			IBusinessOpportunity bo;
			if (EditedId > 0)
			{
				bo = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(EditedId);
				bo.Name = TextBoxName.Text;
				bo.Description = TextBoxDescription.Text;
				bo.PhaseId = phaseId;
				bo.ExpectedReceipts = receipts;
				bo.ExpectedContractDate = contractDate;
				bo = BusinessOpportunityServices.UpDateBusinessOpportunity(bo);
			}
			else
				bo = BusinessOpportunityServices.CreateBusinessOpportunity(new BusinessOpportunity(TextBoxName.Text, TextBoxDescription.Text,
					new Guid(Request["idCustomer"]), -1, phaseId, receipts, -1, contractDate, NullableDateTime.Null, 0, 0,
					Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId, -1, -1, -1, Guid.Empty));

			if (Request["GoBackUrl"] != null)
				GoBack();
			else
				Response.Redirect(ASPNetPortal.Portal.GetPageUrl(typeof(BusinessOpportunityDetail)) + "?Id=" + bo.PrimaryKey
					+ (contextString == null ? "" : "&" + contextString));
		}

		public static void Redirect(ASPNetPortal.PortalModuleControl control, Hashtable contextParams)
		{
			BusinessOpportunityEdit.Redirect(control, contextParams);
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			ButtonSave.Click += new EventHandler(this.ButtonSave_Click);
			base.OnInit(e);
		}
	}
}
