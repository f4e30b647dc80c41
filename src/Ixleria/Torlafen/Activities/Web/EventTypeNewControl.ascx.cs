namespace Ixleria.Torlafen.Activities.Web
{
	using System;
	using System.Web.UI.WebControls;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Activities.Shared;

	/// <summary>
	/// Creates an activity type: name, description, kind (event or task); the other settings of the
	/// type take their defaults (optional relations, no follow-up).
	/// </summary>
	public class EventTypeNewControl : ActivityBaseWebUserControl
	{
		protected TextBox txtName;
		protected TextBox txtDescription;
		protected DropDownList lbKind;
		protected Button ButtonSave;
		protected Label lblMessage;

		public void SetFocusToFirst()
		{
			txtName.Focus();
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			// Only the name, description and kind come from the inputs. The other arguments are
			// fixed defaults.
			IActivityType type = new ActivityType(null, txtName.Text, txtDescription.Text,
				(Activity.Kinds)Convert.ToInt32(lbKind.SelectedValue), false, ActivityType.PropertyBehaviour.Optional,
				ActivityType.PropertyBehaviour.Optional, ActivityType.PropertyBehaviour.Optional, ActivityType.PropertyBehaviour.Optional,
				true, false, ActivityType.FollowUpTypes.None, null, -1, 0, false, NullableInt.Null, NullableInt.Null, NullableInt.Null,
				NullableBoolean.Null, NullableBoolean.Null);
			try
			{
				type = ActivityTypeServices.CreateActivityType(type);
			}
			catch (Exception ex)
			{
				// Shows the inner exception's message when there is one, encoded. The inputs stay
				// so they can be corrected.
				lblMessage.Text = Server.HtmlEncode(ex.InnerException != null ? ex.InnerException.Message : ex.Message);
				return;
			}
			if (Request["GoBackUrl"] != null)
				GoBack();
			// After saving, the new type's name shows and the fields clear for the next type.
			lblMessage.Text = Server.HtmlEncode(type.Name);
			txtName.Text = txtDescription.Text = "";
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonSave.Click += new EventHandler(this.ButtonSave_Click);
			base.OnInit(e);
		}
	}
}
