using System;
using System.Collections;
using System.Web.UI.WebControls;

using Pharma.Entities;
using Pharma.Services;

namespace Dorledex.DesktopModules.Pharma
{
	/// <summary>
	/// The doctor's specializations on the person detail: ticks from all specializations and the
	/// main one; Save stores them.
	/// </summary>
	public class SpecializationChooser : System.Web.UI.UserControl
	{
		protected CheckBoxList CheckBoxListSpecializations;
		protected DropDownList DropDownListMain;
		protected Button ButtonSave;

		/// <summary>
		/// Kept in view state so ButtonSave_Click knows the doctor on postback. Guid.Empty means
		/// none was loaded, and the control then hides itself.
		/// </summary>
		private Guid IdDoctor
		{
			get { return ViewState["IdDoctor"] == null ? Guid.Empty : (Guid)ViewState["IdDoctor"]; }
			set { ViewState["IdDoctor"] = value; }
		}

		public void LoadControl(Guid idDoctor)
		{
			IdDoctor = idDoctor;
			// The lists are bound only on the first request, so the user's ticks and main choice
			// survive postback.
			if (IsPostBack)
				return;
			CheckBoxListSpecializations.DataSource = SpecializationServices.GetSpecializations();
			CheckBoxListSpecializations.DataTextField = "Name";
			CheckBoxListSpecializations.DataValueField = "id_Specialization";
			CheckBoxListSpecializations.DataBind();
			// Both lists show the same specializations, so any main choice matches a tick.
			DropDownListMain.DataSource = CheckBoxListSpecializations.DataSource;
			DropDownListMain.DataTextField = "Name";
			DropDownListMain.DataValueField = "id_Specialization";
			DropDownListMain.DataBind();
			foreach (Specialization s in SpecializationServices.GetDoctorSpecializations(idDoctor))
			{
				// A doctor's specialization that is missing from the full list gets no tick.
				ListItem item = CheckBoxListSpecializations.Items.FindByValue(s.Id_Specialization.ToString());
				if (item != null)
					item.Selected = true;
				if (s.IsMain)
					DropDownListMain.SelectedValue = s.Id_Specialization.ToString();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			base.OnInit(e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Visible = IdDoctor != Guid.Empty;
			ButtonSave.Text = ASPNetPortal._.__["PHARMA_SpecializationChooser_Save"];
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			ArrayList keys = new ArrayList();
			foreach (ListItem item in CheckBoxListSpecializations.Items)
				if (item.Selected)
					keys.Add(int.Parse(item.Value));
			int main = int.Parse(DropDownListMain.SelectedValue);
			// The main specialization is always saved among the chosen ones, even if its tick was
			// cleared.
			if (!keys.Contains(main))
				keys.Add(main);
			SpecializationServices.SaveDoctorSpecializations(IdDoctor, (int[])keys.ToArray(typeof(int)), main);
		}
	}
}
