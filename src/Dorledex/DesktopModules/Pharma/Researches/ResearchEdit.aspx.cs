namespace Dorledex.DesktopModules.Pharma.Researches
{
	using System;
	using System.Web.UI.WebControls;

	using ASPNetPortal;
	using Talteria.CRM.Core.Services;

	using global::Pharma.Entities;
	using global::Pharma.Services;

	/// <summary>
	/// Page of a research project (query key "id"; without it a new research): its name, owner and
	/// budget, starting and closing it; its sections (one per representative, closed one by one,
	/// the research closes with the last) with their doctors, and its units.
	/// </summary>
	public class ResearchEdit : Portal
	{
		protected TextBox TextBoxName;
		protected TextBox TextBoxOwner;
		protected TextBox TextBoxBudget;
		protected Label LabelState;
		protected Label LabelError;
		protected Button ButtonSave;
		protected Button ButtonRun;
		protected Button ButtonClose;
		protected Button ButtonDelete;
		protected Panel PanelParts;
		protected DataGrid dgSections;
		protected DropDownList DropDownListRepresentant;
		protected TextBox TextBoxSectionBudget;
		protected Button ButtonAddSection;
		protected Panel PanelDoctors;
		protected DataGrid dgDoctors;
		protected HyperLink LinkNewDoctor;
		protected DataGrid dgUnits;
		protected TextBox TextBoxUnitName;
		protected TextBox TextBoxUnitAmount;
		protected Button ButtonAddUnit;

		/// <summary>
		/// Query key of the research id.
		/// </summary>
		public static string ResearchReq = "id";

		private int ResearchId
		{
			get
			{
				// After a new research is saved, its id is kept in view state and takes precedence
				// over the query. A page opened without an id then keeps working with the created
				// research on later postbacks.
				if (ViewState["ResearchId"] != null)
					return (int)ViewState["ResearchId"];
				string id = Request[ResearchReq];
				return id == null || id.Length == 0 ? Research.NullInt : int.Parse(id);
			}
			set { ViewState["ResearchId"] = value; }
		}

		/// <summary>
		/// The section whose doctors are listed. It is set by the Doctors command and kept in view
		/// state; NullInt hides the doctors panel.
		/// </summary>
		private int SectionId
		{
			get { return ViewState["SectionId"] == null ? Research.NullInt : (int)ViewState["SectionId"]; }
			set { ViewState["SectionId"] = value; }
		}

		public static new string GetRedirectURL(int idResearch)
		{
			// NullInt gives a URL without an id, which opens the page for a new research.
			if (idResearch == Research.NullInt)
				return Portal.GetRedirectURL(typeof(ResearchEdit));
			return Portal.GetRedirectURL(typeof(ResearchEdit), ResearchReq, idResearch.ToString());
		}

		protected string Text(string key)
		{
			return ASPNetPortal._.__[key];
		}

		protected string StateText(object state)
		{
			return Text("PHARMA_ResearchState_" + Convert.ToInt32(state));
		}

		protected string SectionStateText(object state)
		{
			return Text("PHARMA_ResearchSectionState_" + Convert.ToInt32(state));
		}

		protected string DoctorUrl(object idResearchDoctor)
		{
			return ResearchDoctorEdit.GetRedirectURL(Convert.ToInt32(idResearchDoctor));
		}

		private void Page_Load(object sender, EventArgs e)
		{
			// Filled only on the first request, so postbacks keep what the user typed and
			// selected.
			if (IsPostBack)
				return;
			DropDownListRepresentant.DataSource = UserServices.GetUserByRole(PortalSecurity.EnumRoles.Representant_PHARMA);
			DropDownListRepresentant.DataTextField = "Name";
			DropDownListRepresentant.DataValueField = "UserID";
			DropDownListRepresentant.DataBind();
			Research research = ResearchId == Research.NullInt ? null : ResearchServices.GetResearch(ResearchId);
			if (research != null)
			{
				TextBoxName.Text = research.Name;
				TextBoxOwner.Text = research.Owner;
				// For example, 1250.50 shows as "1250.5", 1200 as "1200" and 3.456 as "3.46".
				TextBoxBudget.Text = research.Budget.ToString("0.##");
			}
		}

		private Research ReadResearch()
		{
			Research research = new Research();
			research.PrimaryKey = ResearchId;
			research.Name = TextBoxName.Text.Trim();
			research.Owner = TextBoxOwner.Text.Trim();
			research.Budget = ParseAmount(TextBoxBudget.Text);
			return research;
		}

		private static decimal ParseAmount(string text)
		{
			text = text.Trim();
			// A blank field counts as 0. Any other text is parsed with the current culture, and a
			// non-number throws FormatException.
			return text.Length == 0 ? 0 : decimal.Parse(text);
		}

		private void Save(bool run)
		{
			Research research = ReadResearch();
			bool saved;
			// The run flag reaches only an update; creating a research ignores it.
			if (ResearchId == Research.NullInt)
			{
				int newId;
				saved = ResearchServices.CreateResearch(research, out newId);
				if (saved)
					ResearchId = newId;
			}
			else
				saved = ResearchServices.UpdateResearch(research, run);
			if (!saved)
				LabelError.Text = Text("PHARMA_ResearchEdit_NotSaved");
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			Save(false);
		}

		private void ButtonRun_Click(object sender, EventArgs e)
		{
			Save(true);
		}

		private void ButtonClose_Click(object sender, EventArgs e)
		{
			ResearchServices.CloseResearch(ResearchId);
		}

		private void ButtonDelete_Click(object sender, EventArgs e)
		{
			ResearchServices.DeleteResearch(ResearchId);
			// Returns to the tab named by the request's tabid.
			Response.Redirect("~/ShowTabs.aspx?tabid=" + Request["tabid"], true);
		}

		private void ButtonAddSection_Click(object sender, EventArgs e)
		{
			ResearchSection section = new ResearchSection();
			section.Id_Research = ResearchId;
			section.Id_Representant = DropDownListRepresentant.SelectedValue.Length == 0 ? Research.NullInt : int.Parse(DropDownListRepresentant.SelectedValue);
			section.Budget = ParseAmount(TextBoxSectionBudget.Text);
			if (!ResearchServices.CreateResearchSection(section))
				LabelError.Text = Text("PHARMA_ResearchEdit_NotSaved");
		}

		private void dgSections_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// The grid's data key is the section id. The Doctors command only selects the section
			// for the doctors panel.
			int id = (int)dgSections.DataKeys[e.Item.ItemIndex];
			if (e.CommandName == "CloseSection")
				ResearchServices.CloseResearchSection(id);
			else if (e.CommandName == "DeleteSection")
				ResearchServices.DeleteResearchSection(id);
			else if (e.CommandName == "Doctors")
				SectionId = id;
		}

		private void ButtonAddUnit_Click(object sender, EventArgs e)
		{
			ResearchUnit unit = new ResearchUnit();
			unit.Id_Research = ResearchId;
			unit.Name = TextBoxUnitName.Text.Trim();
			unit.Amount = ParseAmount(TextBoxUnitAmount.Text);
			if (ResearchServices.CreateResearchUnit(unit))
			{
				TextBoxUnitName.Text = string.Empty;
				TextBoxUnitAmount.Text = string.Empty;
			}
			else
				LabelError.Text = Text("PHARMA_ResearchEdit_NotSaved");
		}

		private void dgUnits_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			if (e.CommandName == "DeleteUnit")
				ResearchServices.DeleteResearchUnit((int)dgUnits.DataKeys[e.Item.ItemIndex]);
		}

		/// <summary>
		/// Runs after the event handlers and reloads the research, so the state and lists reflect
		/// this postback's actions.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Research research = ResearchId == Research.NullInt ? null : ResearchServices.GetResearch(ResearchId);
			// A research not yet saved counts as open.
			bool open = research == null || research.State != (int)ResearchState.Closed;
			LabelState.Text = research == null ? string.Empty : StateText(research.State);
			ButtonSave.Text = Text("PHARMA_ResearchEdit_Save");
			ButtonRun.Text = Text("PHARMA_ResearchEdit_Run");
			ButtonClose.Text = Text("PHARMA_ResearchEdit_Close");
			ButtonDelete.Text = Text("PHARMA_ResearchEdit_Delete");
			ButtonAddSection.Text = Text("PHARMA_ResearchEdit_AddSection");
			ButtonAddUnit.Text = Text("PHARMA_ResearchEdit_AddUnit");
			((ButtonColumn)dgSections.Columns[3]).Text = Text("PHARMA_ResearchEdit_Doctors");
			((ButtonColumn)dgSections.Columns[4]).Text = Text("PHARMA_ResearchEdit_Close");
			((ButtonColumn)dgSections.Columns[5]).Text = Text("PHARMA_ResearchEdit_Delete");
			((ButtonColumn)dgUnits.Columns[2]).Text = Text("PHARMA_ResearchEdit_Delete");
			dgSections.Columns[0].HeaderText = Text("PHARMA_ResearchEdit_Representant");
			dgSections.Columns[1].HeaderText = Text("PHARMA_Research_Budget");
			// One header text serves the state columns of both sections and doctors.
			dgSections.Columns[2].HeaderText = dgDoctors.Columns[1].HeaderText = Text("PHARMA_Research_State");
			dgUnits.Columns[0].HeaderText = Text("PHARMA_Research_Name");
			dgUnits.Columns[1].HeaderText = Text("PHARMA_ResearchEdit_Amount");
			dgDoctors.Columns[0].HeaderText = Text("PHARMA_ResearchDoctorEdit_Doctor");
			ButtonSave.Enabled = open;
			// Running is offered only for a research in the Plan state.
			ButtonRun.Visible = research != null && research.State == (int)ResearchState.Plan;
			ButtonClose.Visible = research != null && open;
			ButtonDelete.Visible = research != null;
			PanelParts.Visible = research != null;
			// A research not yet saved has no sections or units to list.
			if (research == null)
				return;
			dgSections.DataSource = ResearchServices.GetResearchNonDeletedSections(research.PrimaryKey);
			dgSections.DataBind();
			dgUnits.DataSource = ResearchServices.GetResearchNonDeletedUnits(research.PrimaryKey);
			dgUnits.DataBind();
			PanelDoctors.Visible = SectionId != Research.NullInt;
			if (PanelDoctors.Visible)
			{
				ResearchSection section = ResearchServices.GetResearchSection(SectionId);
				LinkNewDoctor.Visible = section != null && section.State != (int)ResearchSectionState.Closed;
				LinkNewDoctor.Text = Text("PHARMA_ResearchEdit_NewDoctor");
				// Opens the doctor form for a new doctor of this section.
				LinkNewDoctor.NavigateUrl = Portal.GetRedirectURL(typeof(ResearchDoctorEdit), ResearchDoctorEdit.ResearchSectionReq, SectionId.ToString());
				dgDoctors.DataSource = ResearchServices.GetResearchSectionNonDeletedDoctors(SectionId);
				dgDoctors.DataBind();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			ButtonRun.Click += new EventHandler(ButtonRun_Click);
			ButtonClose.Click += new EventHandler(ButtonClose_Click);
			ButtonDelete.Click += new EventHandler(ButtonDelete_Click);
			ButtonAddSection.Click += new EventHandler(ButtonAddSection_Click);
			ButtonAddUnit.Click += new EventHandler(ButtonAddUnit_Click);
			dgSections.ItemCommand += new DataGridCommandEventHandler(dgSections_ItemCommand);
			dgUnits.ItemCommand += new DataGridCommandEventHandler(dgUnits_ItemCommand);
			base.OnInit(e);
		}
	}
}
