namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Collections;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Activities.Shared;

	/// <summary>
	/// Edits a business opportunity (Id in the query) or creates one for the customer idCustomer
	/// (or the firm chosen in the control): name, description, phase, expected receipts and contract
	/// date, account manager, contact person. An opportunity that fails its integrity check (no
	/// name ...) is not saved; the errors show. Saving goes back, or to the new opportunity's detail
	/// when there is no way back. A host may hide the buttons, the firm and contact inputs and save it
	/// itself (SaveExternal).
	/// </summary>
	public abstract class BusinessOpportunityEditControl : ActivityBaseWebUserControl
	{
		protected TextBox TextBoxName;
		protected TextBox TextBoxDescription;
		protected DropDownList DropDownListPhase;
		protected TextBox TextBoxExpectedReceipts;
		protected TextBox TextBoxExpectedContractDate;
		public DropDownList DropDownListAccountManagers;
		protected ASPNetPortal.Components.UserControls.WebServiceLookup WebServiceLookupFirm;
		protected ASPNetPortal.Components.UserControls.WebServiceLookup WebServiceLookupContactPerson;
		protected HtmlTableRow RowFirm;
		protected HtmlTableRow RowContactPerson;
		protected Label LabelErrors;
		protected Panel PanelButtons;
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

		public void SetButtonsVisibility(bool visible)
		{
			PanelButtons.Visible = visible;
		}

		public void SetFirmInputVisibility(bool visible)
		{
			RowFirm.Visible = visible;
		}

		public void SetContactPersonInputVisibility(bool visible)
		{
			RowContactPerson.Visible = visible;
		}

		public void ClearTextBoxes()
		{
			TextBoxName.Text = TextBoxDescription.Text = TextBoxExpectedReceipts.Text = TextBoxExpectedContractDate.Text = "";
		}

		private int EditedId
		{
			// The "0" prefix turns a missing Id into 0 (a new opportunity), and "12" into "012",
			// which is 12. Text that is not a number, or "-5" (which becomes "0-5"), throws
			// FormatException.
			get { return Convert.ToInt32("0" + Request["Id"]); }
		}

		private void Page_Load(object sender, EventArgs e)
		{
			// The lists and inputs are filled only on the first request. Postbacks keep the user's
			// entries from view state.
			if (IsPostBack) return;

			DropDownListPhase.DataSource = BusinessOpportunityPhases.ListAllItems();
			DropDownListPhase.DataTextField = "Name";
			DropDownListPhase.DataValueField = "PrimaryKey";
			DropDownListPhase.DataBind();
			DropDownListAccountManagers.DataSource = new ASPNetPortal.AdminDB().GetUsers(true);
			DropDownListAccountManagers.DataTextField = "Name";
			DropDownListAccountManagers.DataValueField = "UserID";
			DropDownListAccountManagers.DataBind();
			// The logged user is the default account manager. An edited opportunity overrides this
			// below.
			Select(DropDownListAccountManagers, Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId.ToString());
			bool forCustomer = Request["idCustomer"] != null;
			// The firm is chosen only for a new opportunity without idCustomer in the query. The
			// contact person is chosen only for a new one.
			RowFirm.Visible = EditedId == 0 && !forCustomer;
			RowContactPerson.Visible = EditedId == 0;
			if (EditedId > 0)
			{
				IBusinessOpportunity bo = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(EditedId);
				TextBoxName.Text = bo.Name;
				TextBoxDescription.Text = bo.Description;
				Select(DropDownListPhase, bo.PhaseId.ToString());
				Select(DropDownListAccountManagers, bo.AccountManagerId.ToString());
				// "0.##" keeps at most two decimals: 1234.5 shows as "1234.5", 10 as "10".
				TextBoxExpectedReceipts.Text = bo.ExpectedReceipts.ToString("0.##");
				TextBoxExpectedContractDate.Text = bo.ExpectedContractDate.ToShortDateString();
			}
		}

		/// <summary>
		/// A value missing from the list is ignored and the current selection stays. Setting
		/// SelectedValue to such a value would throw.
		/// </summary>
		private static void Select(DropDownList list, string value)
		{
			if (list.Items.FindByValue(value) != null)
				list.SelectedValue = value;
		}

		private bool Check(IBusinessOpportunity bo)
		{
			ArrayList errors;
			if (bo.NormalizeAndCheckIntegrity(out errors))
				return true;
			// All messages are joined with spaces and HTML-encoded before they show.
			LabelErrors.Text = Server.HtmlEncode(string.Join(" ", (string[])errors.ToArray(typeof(string))));
			return false;
		}

		private void Fill(IBusinessOpportunity bo)
		{
			bo.Name = TextBoxName.Text;
			bo.Description = TextBoxDescription.Text;
			bo.PhaseId = Convert.ToInt32(DropDownListPhase.SelectedValue);
			// The "0" prefix makes an empty input 0, and "12.5" becomes "012.5", which is 12.5.
			// Parsing uses the current culture; a minus sign or text throws.
			bo.ExpectedReceipts = Convert.ToDecimal("0" + TextBoxExpectedReceipts.Text.Trim());
			// An empty date means today. Other text is parsed in the current culture, and invalid
			// text throws FormatException.
			bo.ExpectedContractDate = TextBoxExpectedContractDate.Text.Trim().Length == 0 ? DateTime.Today : DateTime.Parse(TextBoxExpectedContractDate.Text);
			bo.AccountManagerId = Convert.ToInt32(DropDownListAccountManagers.SelectedValue);
		}

		public IBusinessOpportunity SaveExternal(Guid idContact)
		{
			// Takes the account manager from the drop-down and links no contact person.
			return SaveExternal(idContact, Convert.ToInt32(DropDownListAccountManagers.SelectedValue), Guid.Empty);
		}

		/// <summary>
		/// Creates the opportunity of the inputs for the customer; null when it fails its check.
		/// </summary>
		public IBusinessOpportunity SaveExternal(Guid idContact, int accountManagerId, Guid contactPersonId)
		{
			// Fill overwrites the input fields. The contact id and account manager come from the
			// caller.
			IBusinessOpportunity bo = new BusinessOpportunity(null, null, idContact, -1, -1, 0, -1, DateTime.Today,
				NullableDateTime.Null, 0, 0, accountManagerId, -1, -1, -1, Guid.Empty);
			Fill(bo);
			// Fill took the account manager from the drop-down; the argument given here wins.
			bo.AccountManagerId = accountManagerId;
			if (!Check(bo))
				return null;
			bo = BusinessOpportunityServices.CreateBusinessOpportunity(bo);
			// Linked only after creation, because the link needs the new PrimaryKey.
			if (contactPersonId != Guid.Empty)
				BusinessOpportunityServices.AddContactPersonToBusinessOpportunity(bo.PrimaryKey, contactPersonId);
			return bo;
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			IBusinessOpportunity bo;
			if (EditedId > 0)
			{
				bo = BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(EditedId);
				Fill(bo);
				if (!Check(bo))
					return;
				bo = BusinessOpportunityServices.UpDateBusinessOpportunity(bo);
			}
			else
			{
				// idCustomer in the query wins over the firm lookup. A value that is no Guid
				// becomes Guid.Empty.
				string customer = Request["idCustomer"] != null ? Request["idCustomer"] : WebServiceLookupFirm.Value;
				string person = WebServiceLookupContactPerson.Value;
				bo = SaveExternal(ASPNetPortal.Functions.IsConvertibleToGuid(customer) ? new Guid(customer) : Guid.Empty,
					Convert.ToInt32(DropDownListAccountManagers.SelectedValue),
					ASPNetPortal.Functions.IsConvertibleToGuid(person) ? new Guid(person) : Guid.Empty);
				// Null means the check failed. The errors are already shown, so the page stays.
				if (bo == null)
					return;
			}

			if (Request["GoBackUrl"] != null)
				GoBack();
			else
				Response.Redirect(ASPNetPortal.Portal.GetPageUrl(typeof(BusinessOpportunityDetail)) + "?Id=" + bo.PrimaryKey
					+ (contextString == null ? "" : "&" + contextString));
		}

		/// <summary>
		/// Navigation is left to the BusinessOpportunityEdit page.
		/// </summary>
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
