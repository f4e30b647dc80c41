namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Collections;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Contacts.PublicEntities;

	/// <summary>
	/// The contact persons (attendees) of an activity, as the training event editor shows them: the
	/// persons of the activity are held in the session (ActPers) while the editor is open; one taken
	/// off the list leaves the activity when the editor saves (SavePersons).
	/// </summary>
	public class ActivityPersons : System.Web.UI.UserControl
	{
		protected DataGrid GridPersons;

		private int activityId = -1;

		public int ActivityId
		{
			get { return activityId; }
			set { activityId = value; }
		}

		/// <summary>The persons shown: id → name.</summary>
		private SortedList Persons
		{
			get
			{
				SortedList persons = Session["ActPers"] as SortedList;
				if (persons == null)
				{
					persons = new SortedList();
					if (activityId > 0)
						foreach (IBasicPerson person in ActivityServices.ListContactPersonsForActivity(activityId))
							persons[person.Id_Contact] = person.Name;
					Session["ActPers"] = persons;
				}
				return persons;
			}
		}

		/// <summary>
		/// Makes the persons of the activity those of the list.
		/// </summary>
		public void SavePersons(int eventId)
		{
			SortedList persons = Persons;
			ArrayList present = new ArrayList();
			foreach (IBasicPerson person in ActivityServices.ListContactPersonsForActivity(eventId))
			{
				present.Add(person.Id_Contact);
				if (!persons.ContainsKey(person.Id_Contact))
					ActivityServices.RemoveContactPersonFromActivity(eventId, person.Id_Contact);
			}
			foreach (Guid id in persons.Keys)
				if (!present.Contains(id))
					ActivityServices.AddContactPersonToActivity(eventId, id);
		}

		private void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
				Session.Remove("ActPers");
		}

		private void GridPersons_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			Persons.Remove(new Guid((string)GridPersons.DataKeys[e.Item.ItemIndex]));
		}

		protected override void OnPreRender(EventArgs e)
		{
			ArrayList rows = new ArrayList();
			foreach (DictionaryEntry person in Persons)
				rows.Add(new ListItem((string)person.Value, person.Key.ToString()));
			GridPersons.DataSource = rows;
			GridPersons.DataBind();
			base.OnPreRender(e);
		}

		override protected void OnInit(EventArgs e)
		{
			this.Load += new EventHandler(this.Page_Load);
			GridPersons.ItemCommand += new DataGridCommandEventHandler(this.GridPersons_ItemCommand);
			base.OnInit(e);
		}
	}
}
