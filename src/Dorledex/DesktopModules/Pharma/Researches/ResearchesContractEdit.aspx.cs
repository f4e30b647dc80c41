namespace Dorledex.DesktopModules.Pharma.Researches
{
	using System;
	using System.Web.UI.WebControls;

	using ASPNetPortal;

	using global::Pharma.Entities;
	using global::Pharma.Services;

	/// <summary>
	/// Page editing a research contract (query key "id"; without it a new contract): its name and
	/// text. Saving returns to the contract list.
	/// </summary>
	public class ResearchesContractEdit : Portal
	{
		protected TextBox TextBoxContractName;
		protected TextBox TextBoxContent;
		protected Button ButtonSave;
		protected Label LabelError;

		public static string ContractReq = "id";

		/// <summary>
		/// Research.NullInt marks a new contract when the key is absent or empty; any other text
		/// must be an integer or int.Parse throws.
		/// </summary>
		private int ContractId
		{
			get
			{
				string id = Request[ContractReq];
				return id == null || id.Length == 0 ? Research.NullInt : int.Parse(id);
			}
		}

		public static new string GetRedirectURL()
		{
			return Portal.GetRedirectURL(typeof(ResearchesContractEdit));
		}

		public static new string GetRedirectURL(int id_ResearchContract)
		{
			return Portal.GetRedirectURL(typeof(ResearchesContractEdit), ContractReq, id_ResearchContract.ToString());
		}

		private void Page_Load(object sender, EventArgs e)
		{
			ButtonSave.Text = ASPNetPortal._.__["PHARMA_ResearchesContractEdit_Save"];
			// On postback the boxes keep what the user typed, so they are not reloaded before
			// ButtonSave_Click reads them.
			if (IsPostBack || ContractId == Research.NullInt)
				return;
			ResearchContract contract = ResearchServices.GetContract(ContractId);
			// A key with no stored contract leaves the boxes empty, and saving then goes to
			// UpdateContract because the key is not NullInt.
			if (contract != null)
			{
				TextBoxContractName.Text = contract.ContractName;
				TextBoxContent.Text = contract.Content;
			}
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			ResearchContract contract = new ResearchContract();
			contract.PrimaryKey = ContractId;
			contract.ContractName = TextBoxContractName.Text.Trim();
			contract.Content = TextBoxContent.Text;
			int newId;
			// The query key decides between create and update. A failed save keeps the page and
			// the typed values and shows the error.
			bool saved = ContractId == Research.NullInt ? ResearchServices.CreateContract(contract, out newId) : ResearchServices.UpdateContract(contract);
			if (!saved)
			{
				LabelError.Text = ASPNetPortal._.__["PHARMA_ResearchesContractEdit_NotSaved"];
				return;
			}
			Response.Redirect(ResearchContractList.GetRedirectURL(), true);
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			base.OnInit(e);
		}
	}
}
