using System;
using System.Web.UI.WebControls;

using ASPNetPortal;

using Pharma.Entities;
using Pharma.Services;

namespace Dorledex.DesktopModules.Pharma
{
	/// <summary>
	/// The form of TargetingQuarter: a representative's quarter plans of visits per doctor
	/// specialization for a year (the PCT plans entered, with the sums, the amounts available and
	/// left free) and his year targeting per potential type: the amount available and the plan per
	/// potential (person category). Only a Representant_PHARMA user saves; others read.
	/// </summary>
	public class TargetingQuarterControl : System.Web.UI.UserControl
	{
		protected DropDownList DropDownListYear;
		protected Button ButtonShow;
		protected DataGrid dgQuarter;
		protected TextBox TextBoxAvailablePCT;
		protected TextBox TextBoxAvailableKeppra;
		protected DataGrid dgYearPCT;
		protected DataGrid dgYearKeppra;
		protected Button ButtonSave;
		protected Label LabelUserIsNotRepresentant;

		/// <summary>
		/// On the first request nothing has been chosen yet, so the first item, the current year,
		/// is used.
		/// </summary>
		private int Year
		{
			get { return int.Parse(DropDownListYear.SelectedValue); }
		}

		private bool IsRepresentant
		{
			get { return PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Representant_PHARMA); }
		}

		/// <summary>
		/// The PCT rows of the specializations and of the doctors without one are entered.
		/// </summary>
		protected bool Editable(object row)
		{
			global::Pharma.Entities.TargetingQuarter quarter = (global::Pharma.Entities.TargetingQuarter)row;
			return IsRepresentant && (quarter.Id_Specialization > 0 || quarter.Id_Specialization == global::Pharma.Entities.TargetingQuarter.NullRowId)
				&& quarter.Specialization.StartsWith(global::Pharma.Entities.TargetingQuarter.PCTPlanPrefix);
		}

		/// <summary>
		/// The sum row (SumRowId) is never entered.
		/// </summary>
		protected bool EditableYear(object row)
		{
			return IsRepresentant && ((TargetingYearExtended)row).Id_Potential != TargetingYearExtended.SumRowId;
		}

		/// <summary>
		/// An empty box counts as 0. Any other text must be an integer or int.Parse throws.
		/// </summary>
		private static int Number(TextBox box)
		{
			string text = box.Text.Trim();
			return text.Length == 0 ? 0 : int.Parse(text);
		}

		/// <summary>
		/// Only rows with a visible plan box are saved, so display-only rows are never written
		/// back. The grid's data key is the potential key as a string.
		/// </summary>
		private void SaveYear(DataGrid grid, global::Pharma.Services.Contacts.PotentialType type)
		{
			foreach (DataGridItem item in grid.Items)
			{
				TextBox plan = (TextBox)item.FindControl("TextBoxPlan");
				if (plan.Visible)
					TargetingServices.UpdateTargetingYear(PortalSecurity.UserId, Year, (int)type, (string)grid.DataKeys[item.ItemIndex], Number(plan));
			}
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			// The button is hidden from non-representatives, but a posted click is still refused
			// here.
			if (!IsRepresentant)
				return;
			foreach (DataGridItem item in dgQuarter.Items)
			{
				TextBox q1 = (TextBox)item.FindControl("TextBoxQ1");
				// All four quarters of a row are saved together, under the row's data key.
				if (q1.Visible)
					TargetingServices.UpdateTargetingQuarter(PortalSecurity.UserId, Year, (int)dgQuarter.DataKeys[item.ItemIndex], Number(q1),
						Number((TextBox)item.FindControl("TextBoxQ2")), Number((TextBox)item.FindControl("TextBoxQ3")), Number((TextBox)item.FindControl("TextBoxQ4")));
			}
			// The available amounts of both potential types are saved on every save.
			TargetingServices.UpdateTargetingYearAvailable(PortalSecurity.UserId, Year, (int)global::Pharma.Services.Contacts.PotentialType.PCT, Number(TextBoxAvailablePCT));
			TargetingServices.UpdateTargetingYearAvailable(PortalSecurity.UserId, Year, (int)global::Pharma.Services.Contacts.PotentialType.HiProduct, Number(TextBoxAvailableKeppra));
			SaveYear(dgYearPCT, global::Pharma.Services.Contacts.PotentialType.PCT);
			SaveYear(dgYearKeppra, global::Pharma.Services.Contacts.PotentialType.HiProduct);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// The list is filled once, and view state keeps it and the choice afterwards. It
			// offers the current year and the next one.
			if (DropDownListYear.Items.Count == 0)
				for (int year = DateTime.Now.Year; year <= DateTime.Now.Year + 1; year++)
					DropDownListYear.Items.Add(year.ToString());
			ButtonShow.Text = ASPNetPortal._.__["PHARMA_TargetingMonthControl_btnSearch_Text"];
			ButtonSave.Text = ASPNetPortal._.__["PHARMA_TargetingQuarter_Save"];
			ButtonSave.Visible = IsRepresentant;
			LabelUserIsNotRepresentant.Visible = !IsRepresentant;
			LabelUserIsNotRepresentant.Text = ASPNetPortal._.__["PHARMA_TargetingMonthControl_LabelUserIsNotRepresentant_Text"];
			TextBoxAvailablePCT.Enabled = TextBoxAvailableKeppra.Enabled = IsRepresentant;
			// All of this is bound in OnPreRender, after ButtonSave_Click has run, so the page
			// shows what was just saved for the chosen year.
			TextBoxAvailablePCT.Text = TargetingServices.GetTargetingYearAvailable(PortalSecurity.UserId, Year, (int)global::Pharma.Services.Contacts.PotentialType.PCT).ToString();
			TextBoxAvailableKeppra.Text = TargetingServices.GetTargetingYearAvailable(PortalSecurity.UserId, Year, (int)global::Pharma.Services.Contacts.PotentialType.HiProduct).ToString();
			dgQuarter.DataSource = TargetingServices.GetTargetingQuarter(PortalSecurity.UserId, Year);
			dgQuarter.DataBind();
			dgYearPCT.DataSource = TargetingServices.GetTargetingYearExtended(PortalSecurity.UserId, Year, global::Pharma.Services.Contacts.PotentialType.PCT);
			dgYearPCT.DataBind();
			dgYearKeppra.DataSource = TargetingServices.GetTargetingYearExtended(PortalSecurity.UserId, Year, global::Pharma.Services.Contacts.PotentialType.HiProduct);
			dgYearKeppra.DataBind();
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			base.OnInit(e);
		}
	}
}
