using System;
using System.Web.UI.WebControls;

using ASPNetPortal;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Pharma.DataLayer;
using Pharma.Entities;
using Search = Ixleria.Torlafen.Contacts.PublicEntities.Search;

namespace Dorledex.DesktopModules.Pharma
{
	/// <summary>
	/// References tab of the person detail: the references given to the contact (IdContact); a
	/// reference of a type is added from a contact found by name (a contact gives one of a type),
	/// or deleted.
	/// </summary>
	public class ReferenceListControl : System.Web.UI.UserControl
	{
		protected DataGrid dgReferences;
		protected DropDownList DropDownListType;
		protected TextBox TextBoxFrom;
		protected Button ButtonFind;
		protected DropDownList DropDownListFrom;
		protected Button ButtonAdd;
		protected Label LabelError;

		/// <summary>
		/// Guid.Empty until the owner sets it. It is not kept across postbacks, so the owner sets
		/// it on every request.
		/// </summary>
		private Guid idContact = Guid.Empty;
		public Guid IdContact
		{
			get { return idContact; }
			set { idContact = value; }
		}

		private void ButtonFind_Click(object sender, EventArgs e)
		{
			BasicContactSearchExample example = new BasicContactSearchExample();
			example.Name = TextBoxFrom.Text.Trim();
			// Searches firms, persons and centers whose name starts with the typed text.
			example.Type = new int[] { (int)Contact.ContactTypes.Firm, (int)Contact.ContactTypes.Person, (int)Contact.ContactTypes.Center };
			// Cleared first, so the list holds only the results of the latest search.
			DropDownListFrom.Items.Clear();
			foreach (IBasicContactWithName contact in Ixleria.Torlafen.Contacts.Services.Contacts.FindContactsByExample(example, Search.Type.StartsExactly, null))
				DropDownListFrom.Items.Add(new ListItem(contact.Name, contact.Id_Contact.ToString()));
		}

		private void ButtonAdd_Click(object sender, EventArgs e)
		{
			// Nothing is saved until a contact has been found and selected.
			if (DropDownListFrom.SelectedValue.Length == 0)
				return;
			Reference reference = new Reference();
			reference.ForContactId = IdContact;
			reference.FromContactId = new NullableGuid(new Guid(DropDownListFrom.SelectedValue));
			reference.Id_ReferenceType = int.Parse(DropDownListType.SelectedValue);
			reference.CreatedBy = PortalSecurity.UserId;
			// IsPossibleToSaveReference decides whether the reference may be saved. A refused one
			// saves nothing and shows the error.
			if (ReferencesDataLayer.IsPossibleToSaveReference(reference))
				ReferencesDataLayer.SaveReference(reference);
			else
				LabelError.Text = ASPNetPortal._.__["PHARMA_References_NotPossible"];
		}

		private void dgReferences_DeleteCommand(object source, DataGridCommandEventArgs e)
		{
			// The grid's data key is the int id of the reference in that row.
			ReferencesDataLayer.DeleteReference((int)dgReferences.DataKeys[e.Item.ItemIndex]);
		}

		/// <summary>
		/// Binding in prerender, after the click and delete handlers, shows their changes at once.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			dgReferences.Columns[0].HeaderText = ASPNetPortal._.__["PHARMA_References_Type"];
			dgReferences.Columns[1].HeaderText = ASPNetPortal._.__["PHARMA_References_From"];
			dgReferences.Columns[2].HeaderText = ASPNetPortal._.__["PHARMA_References_CreatedDate"];
			((ButtonColumn)dgReferences.Columns[3]).Text = ASPNetPortal._.__["PHARMA_References_Delete"];
			ButtonFind.Text = ASPNetPortal._.__["PHARMA_References_Find"];
			ButtonAdd.Text = ASPNetPortal._.__["PHARMA_References_Add"];
			// The type list is filled only while empty, so the posted selection survives a
			// postback.
			if (DropDownListType.Items.Count == 0)
			{
				DropDownListType.DataSource = ReferencesDataLayer.GetActiveReferenceTypes();
				DropDownListType.DataTextField = "Name";
				DropDownListType.DataValueField = "id_ReferenceType";
				DropDownListType.DataBind();
			}
			dgReferences.DataSource = ReferencesDataLayer.GetReferencesForCustomer(IdContact);
			dgReferences.DataBind();
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonFind.Click += new EventHandler(ButtonFind_Click);
			ButtonAdd.Click += new EventHandler(ButtonAdd_Click);
			dgReferences.DeleteCommand += new DataGridCommandEventHandler(dgReferences_DeleteCommand);
			base.OnInit(e);
		}
	}
}
