namespace Dorledex.DesktopModules.Pharma.Researches
{
	using System;
	using System.Collections;
	using System.Web.UI.WebControls;

	using ASPNetPortal;
	using Ixleria.Torlafen.Contacts.PublicEntities;
	using Search = Ixleria.Torlafen.Contacts.PublicEntities.Search;

	using global::Pharma.Entities;
	using global::Pharma.Services;

	/// <summary>
	/// The form of ResearchDoctorEdit: a new doctor of the section (query ResearchSectionReq),
	/// chosen among the persons found by name, or a research doctor (ResearchDoctorReq) with his
	/// patients and the research units each went through; closing ends the doctor's study.
	/// Read only with ResearchDoctorReadOnly, for a closed doctor and a closed section.
	/// </summary>
	public class ResearchDoctorEditControl : System.Web.UI.UserControl
	{
		protected Panel PanelNew;
		protected TextBox TextBoxSearch;
		protected Button ButtonFind;
		protected DropDownList DropDownListPerson;
		protected Button ButtonCreate;
		protected Panel PanelDoctor;
		protected Label LabelDoctor;
		protected Label LabelState;
		protected Button ButtonCloseDoctor;
		protected DataGrid dgPatients;
		protected Panel PanelNewPatient;
		protected TextBox TextBoxPatient;
		protected CheckBoxList CheckBoxListUnits;
		protected Button ButtonAddPatient;
		protected HyperLink LinkResearch;
		protected Label LabelError;

		/// <summary>
		/// Filled in OnPreRender before dgPatients is bound, because UnitsText reads it during
		/// binding. It is null before then.
		/// </summary>
		private ResearchUnit[] units;

		private int DoctorId
		{
			get
			{
				string id = Request[ResearchDoctorEdit.ResearchDoctorReq];
				// A missing or empty value gives NullInt. Text that is not a number makes
				// int.Parse throw FormatException.
				return id == null || id.Length == 0 ? Research.NullInt : int.Parse(id);
			}
		}

		private int SectionId
		{
			get
			{
				string id = Request[ResearchDoctorEdit.ResearchSectionReq];
				return id == null || id.Length == 0 ? Research.NullInt : int.Parse(id);
			}
		}

		protected string Text(string key)
		{
			return ASPNetPortal._.__[key];
		}

		/// <summary>
		/// The names of the patient's units.
		/// </summary>
		protected string UnitsText(object unitIds)
		{
			// Ids without a matching non-deleted unit are left out. Names follow the order of the
			// patient's ids and are HTML-encoded as a whole.
			ArrayList names = new ArrayList();
			foreach (int id in (int[])unitIds)
				foreach (ResearchUnit unit in units)
					if (unit.PrimaryKey == id)
						names.Add(unit.Name);
			return Server.HtmlEncode(string.Join(", ", (string[])names.ToArray(typeof(string))));
		}

		private void ButtonFind_Click(object sender, EventArgs e)
		{
			BasicPersonSearchExample example = new BasicPersonSearchExample();
			example.LastName = TextBoxSearch.Text.Trim();
			DropDownListPerson.Items.Clear();
			foreach (IBasicContactWithName person in Ixleria.Torlafen.Contacts.Services.Contacts.FindContactsByExample(example, Search.Type.StartsExactly, null))
				DropDownListPerson.Items.Add(new ListItem(person.Name, person.Id_Contact.ToString()));
		}

		private void ButtonCreate_Click(object sender, EventArgs e)
		{
			ResearchDoctor doctor = new ResearchDoctor();
			doctor.Id_ResearchSection = SectionId;
			// With nothing selected, the doctor's contact is Guid.Empty, and CreateResearchDoctor
			// decides whether to accept it.
			doctor.Id_Contact = DropDownListPerson.SelectedValue.Length == 0 ? Guid.Empty : new Guid(DropDownListPerson.SelectedValue);
			int newId;
			if (ResearchServices.CreateResearchDoctor(doctor, out newId))
				Response.Redirect(ResearchDoctorEdit.GetRedirectURL(newId), true);
			LabelError.Text = Text("PHARMA_ResearchEdit_NotSaved");
		}

		private void ButtonCloseDoctor_Click(object sender, EventArgs e)
		{
			ResearchServices.UpdateResearchDoctor(ResearchServices.GetResearchDoctor(DoctorId), true);
		}

		private void ButtonAddPatient_Click(object sender, EventArgs e)
		{
			// Only checked units are collected; none checked gives an empty array.
			ArrayList ids = new ArrayList();
			foreach (ListItem item in CheckBoxListUnits.Items)
				if (item.Selected)
					ids.Add(int.Parse(item.Value));
			ResearchPatient patient = new ResearchPatient();
			patient.Id_ResearchDoctor = DoctorId;
			patient.Name = TextBoxPatient.Text.Trim();
			patient.PatientUnitsIds = (int[])ids.ToArray(typeof(int));
			if (ResearchServices.CreateResearchPatientWithUnits(patient))
				TextBoxPatient.Text = string.Empty;
			else
				LabelError.Text = Text("PHARMA_ResearchDoctorEdit_PatientNotSaved");
		}

		private void dgPatients_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			if (e.CommandName == "DeletePatient")
				ResearchServices.DeleteResearchPatient((int)dgPatients.DataKeys[e.Item.ItemIndex]);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ButtonFind.Text = Text("PHARMA_ResearchDoctorEdit_Find");
			ButtonCreate.Text = Text("PHARMA_ResearchEdit_Save");
			ButtonCloseDoctor.Text = Text("PHARMA_ResearchEdit_Close");
			ButtonAddPatient.Text = Text("PHARMA_ResearchDoctorEdit_AddPatient");
			((ButtonColumn)dgPatients.Columns[3]).Text = Text("PHARMA_ResearchEdit_Delete");
			dgPatients.Columns[0].HeaderText = Text("PHARMA_ResearchDoctorEdit_Patient");
			dgPatients.Columns[1].HeaderText = Text("PHARMA_ResearchEdit_Units");
			// With no doctor id, the section comes from the query; otherwise it is the doctor's
			// own section.
			ResearchDoctor doctor = DoctorId == Research.NullInt ? null : ResearchServices.GetResearchDoctor(DoctorId);
			ResearchSection section = ResearchServices.GetResearchSection(doctor == null ? SectionId : doctor.Id_ResearchSection);
			// The new-doctor form appears only with no doctor and an existing section that is not
			// closed.
			PanelNew.Visible = doctor == null && section != null && section.State != (int)ResearchSectionState.Closed;
			PanelDoctor.Visible = doctor != null;
			LinkResearch.Visible = section != null;
			if (section != null)
			{
				LinkResearch.Text = Text("PHARMA_ResearchDoctorEdit_Research");
				LinkResearch.NavigateUrl = ResearchEdit.GetRedirectURL(section.Id_Research);
			}
			// Everything below concerns an existing doctor.
			if (doctor == null)
				return;
			// Editable only while both doctor and section are open and the query does not carry
			// the read-only value.
			bool editable = doctor.State != (int)ResearchDoctorState.Closed && section != null && section.State != (int)ResearchSectionState.Closed
				&& Request[ResearchDoctorEdit.ResearchDoctorReadOnly] != ResearchDoctorEdit.ResearchDoctorReadOnlyValue;
			LabelDoctor.Text = Server.HtmlEncode(doctor.Doctor);
			LabelState.Text = Text("PHARMA_ResearchSectionState_" + doctor.State);
			ButtonCloseDoctor.Visible = editable;
			PanelNewPatient.Visible = editable;
			dgPatients.Columns[3].Visible = editable;
			// Without a section there are no units, so unit names come out empty.
			units = section == null ? new ResearchUnit[0] : ResearchServices.GetResearchNonDeletedUnits(section.Id_Research);
			// The list is rebound only when the unit count changes, so boxes the user checked
			// survive other postbacks.
			if (CheckBoxListUnits.Items.Count != units.Length)
			{
				CheckBoxListUnits.DataSource = units;
				CheckBoxListUnits.DataTextField = "Name";
				CheckBoxListUnits.DataValueField = "PrimaryKey";
				CheckBoxListUnits.DataBind();
			}
			// Bound after the add and delete handlers, so their changes show at once.
			dgPatients.DataSource = ResearchServices.GetResearchDoctorNonDeletedPatients(DoctorId);
			dgPatients.DataBind();
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonFind.Click += new EventHandler(ButtonFind_Click);
			ButtonCreate.Click += new EventHandler(ButtonCreate_Click);
			ButtonCloseDoctor.Click += new EventHandler(ButtonCloseDoctor_Click);
			ButtonAddPatient.Click += new EventHandler(ButtonAddPatient_Click);
			dgPatients.ItemCommand += new DataGridCommandEventHandler(dgPatients_ItemCommand);
			base.OnInit(e);
		}
	}
}
