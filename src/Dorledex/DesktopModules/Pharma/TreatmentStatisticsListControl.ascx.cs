using System;
using System.Web.UI.WebControls;

using ASPNetPortal;
using Ixleria.Torlafen.Activities.Entities;
using Pharma.Services;

namespace Dorledex.DesktopModules.Pharma
{
	/// <summary>
	/// Treatment statistics tab of the person detail: the doctor's (IdContact) patient counts per
	/// drug (the activities' products); a count is added, changed in its row or deleted.
	/// </summary>
	public class TreatmentStatisticsListControl : System.Web.UI.UserControl
	{
		protected DataGrid dgStatistics;
		protected DropDownList DropDownListDrug;
		protected TextBox TextBoxPatientCount;
		protected Button ButtonAdd;

		/// <summary>
		/// Not kept in view state. The parent must set it on every request before the click
		/// handlers and OnPreRender run.
		/// </summary>
		private Guid idContact = Guid.Empty;
		public Guid IdContact
		{
			get { return idContact; }
			set { idContact = value; }
		}

		/// <summary>
		/// Empty or non-numeric text throws. No count of 0 is assumed.
		/// </summary>
		private static int Count(string text)
		{
			return int.Parse(text.Trim());
		}

		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			// The submitter is stored as the current user's friendly name.
			TreatmentStatisticsServices.CreateTreatmentStatistic(IdContact, Count(TextBoxPatientCount.Text), int.Parse(DropDownListDrug.SelectedValue), PortalSecurity.UserFriendlyName);
			TextBoxPatientCount.Text = string.Empty;
		}

		private void dgStatistics_EditCommand(object source, DataGridCommandEventArgs e)
		{
			// The grid is rebound in OnPreRender, so the new edit index takes effect there.
			dgStatistics.EditItemIndex = e.Item.ItemIndex;
		}

		private void dgStatistics_CancelCommand(object source, DataGridCommandEventArgs e)
		{
			dgStatistics.EditItemIndex = -1;
		}

		private void dgStatistics_UpdateCommand(object source, DataGridCommandEventArgs e)
		{
			Guid id = (Guid)dgStatistics.DataKeys[e.Item.ItemIndex];
			// The drug cannot be edited in the row. It is read back from the stored statistic, so
			// only the count changes.
			TreatmentStatisticsServices.UpdateTreatmentStatistic(id, Count(((TextBox)e.Item.FindControl("TextBoxCount")).Text),
				TreatmentStatisticsServices.GetTreatmentStatisticById(id).Id_Drug);
			dgStatistics.EditItemIndex = -1;
		}

		private void dgStatistics_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			TreatmentStatisticsServices.DeleteTreatmentStatistic((Guid)dgStatistics.DataKeys[e.Item.ItemIndex]);
			// Edit mode is left after a delete so the index does not point at a shifted row.
			dgStatistics.EditItemIndex = -1;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			dgStatistics.Columns[0].HeaderText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Drug"];
			dgStatistics.Columns[1].HeaderText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_PatientCount"];
			dgStatistics.Columns[2].HeaderText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Submitter"];
			EditCommandColumn edit = (EditCommandColumn)dgStatistics.Columns[3];
			edit.EditText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Edit"];
			edit.UpdateText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Save"];
			edit.CancelText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Cancel"];
			((ButtonColumn)dgStatistics.Columns[4]).Text = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Delete"];
			ButtonAdd.Text = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Add"];
			// The drugs are bound only while the list is empty. View state keeps them and the
			// selection afterwards.
			if (DropDownListDrug.Items.Count == 0)
			{
				DropDownListDrug.DataSource = Products.ListAllActiveItems();
				DropDownListDrug.DataTextField = "Name";
				DropDownListDrug.DataValueField = "PrimaryKey";
				DropDownListDrug.DataBind();
			}
			// Rebound on every request after the commands have run, so changes show at once.
			dgStatistics.DataSource = TreatmentStatisticsServices.GetTreatmentStatisticsForUser(IdContact);
			dgStatistics.DataBind();
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonAdd.Click += new EventHandler(ButtonAdd_Click);
			dgStatistics.EditCommand += new DataGridCommandEventHandler(dgStatistics_EditCommand);
			dgStatistics.CancelCommand += new DataGridCommandEventHandler(dgStatistics_CancelCommand);
			dgStatistics.UpdateCommand += new DataGridCommandEventHandler(dgStatistics_UpdateCommand);
			dgStatistics.DeleteCommand += new DataGridCommandEventHandler(dgStatistics_DeleteCommand);
			base.OnInit(e);
		}
	}
}
