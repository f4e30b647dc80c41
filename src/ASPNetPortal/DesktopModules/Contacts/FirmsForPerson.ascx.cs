namespace ASPNetPortal.DesktopModules.Contacts
{
	using System;
	using System.Collections;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Contacts.PublicEntities;

	/// <summary>
	/// Firms tab of the person detail: the person's other (undeleted) headquarters besides the
	/// primary one, each linked to its detail; editable persons can be linked to more firms.
	/// </summary>
	public class FirmsForPerson : System.Web.UI.UserControl
	{
		protected DataGrid DataGridFirms;
		protected Button ButtonAssignFirms;

		public Person Person;

		public bool Editable
		{
			get { return ButtonAssignFirms.Visible; }
			set { ButtonAssignFirms.Visible = value; }
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonAssignFirms.Click += new EventHandler(ButtonAssignFirms_Click);
			base.OnInit(e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ButtonAssignFirms.Text = ASPNetPortal._.__["CONTACTS_FirmsForPerson_Assign"];
			DataGridFirms.Columns[0].HeaderText = ASPNetPortal._.__["CONTACTS_FirmsForPerson_Name"];
			DataGridFirms.Columns[1].HeaderText = ASPNetPortal._.__["CONTACTS_FirmsForPerson_Phone"];
			ArrayList firms = new ArrayList();
			if (Person != null && Person.HeadQuarters != null)
				foreach (IBasicHeadQuarters hq in Person.HeadQuarters)
					if (!hq.IsDeleted && (Person.Id_PrimaryHQ.IsNull || hq.Id_Contact != Person.Id_PrimaryHQ.ToGuid()))
						firms.Add(hq);
			DataGridFirms.DataSource = firms;
			DataGridFirms.DataBind();
		}

		private void ButtonAssignFirms_Click(object sender, EventArgs e)
		{
			AssignHQsToPerson.Redirect(Person.Id_Contact, false);
		}
	}
}
