/*
 * Edits one list item and keeps its state in view state across postbacks. New puts the editor in
 * Insert mode with key 0 and Edit loads an item in Update mode; Save raises ItemEdited with the
 * current mode, and Delete raises it with Delete.
 */
using System;
using System.Web.UI.WebControls;
using Ixleria.Core.Customization.Lists;

namespace ASPNetPortal.DesktopModules.Customization
{
	public delegate void ListItemEditorEventHandler(object sender, ListItemEditorEventArgs e);

	/// <summary>
	/// Editor of one item of a simple list (its text and active flag): in Insert mode it makes a new
	/// item, in Update mode it changes or deletes the item of Key. Each button raises ItemEdited with
	/// what to do; the list editor does it.
	/// </summary>
	public class ListItemEditor : System.Web.UI.UserControl
	{
		public enum ModeTypes
		{
			Insert,
			Update,
			Delete
		}

		protected TextBox TextBoxValue;
		protected CheckBox CheckBoxIsActive;
		protected Button ButtonSave;
		protected Button ButtonDelete;
		protected Button ButtonNew;

		public event ListItemEditorEventHandler ItemEdited;

		/// <summary>
		/// Without a stored mode the editor acts as after New(), so a fresh control inserts.
		/// </summary>
		public ModeTypes Mode
		{
			get { return ViewState["Mode"] == null ? ModeTypes.Insert : (ModeTypes)ViewState["Mode"]; }
		}

		/// <summary>
		/// Stays 0 until Edit stores an item's key.
		/// </summary>
		public int Key
		{
			get { return ViewState["Key"] == null ? 0 : (int)ViewState["Key"]; }
		}

		public void New()
		{
			ViewState["Mode"] = ModeTypes.Insert;
			ViewState["Key"] = 0;
			TextBoxValue.Text = string.Empty;
			CheckBoxIsActive.Checked = true;
		}

		public void Edit(IListItem item)
		{
			ViewState["Mode"] = ModeTypes.Update;
			ViewState["Key"] = item.Key;
			TextBoxValue.Text = item.Value;
			CheckBoxIsActive.Checked = item.IsActive;
		}

		/// <summary>
		/// The event carries the trimmed text, Key and the active flag; with no handler attached a
		/// click changes nothing.
		/// </summary>
		private void Raise(ModeTypes mode)
		{
			if (ItemEdited != null)
				ItemEdited(this, new ListItemEditorEventArgs(TextBoxValue.Text.Trim(), Key, CheckBoxIsActive.Checked, mode));
		}

		private void ButtonSave_Click(object sender, EventArgs e)
		{
			// Blank or whitespace-only text raises nothing, so no empty item is saved; Delete
			// skips this check.
			if (TextBoxValue.Text.Trim().Length > 0)
				Raise(Mode);
		}

		private void ButtonDelete_Click(object sender, EventArgs e)
		{
			Raise(ModeTypes.Delete);
		}

		private void ButtonNew_Click(object sender, EventArgs e)
		{
			New();
		}

		protected override void OnInit(EventArgs e)
		{
			ButtonSave.Click += new EventHandler(ButtonSave_Click);
			ButtonDelete.Click += new EventHandler(ButtonDelete_Click);
			ButtonNew.Click += new EventHandler(ButtonNew_Click);
			ButtonSave.Text = ASPNetPortal._.__["CUSTOMIZATION_ListItemEditor_Save"];
			ButtonDelete.Text = ASPNetPortal._.__["CUSTOMIZATION_ListItemEditor_Delete"];
			ButtonNew.Text = ASPNetPortal._.__["CUSTOMIZATION_ListItemEditor_New"];
			CheckBoxIsActive.Text = ASPNetPortal._.__["CUSTOMIZATION_ListItemEditor_IsActive"];
			base.OnInit(e);
		}

		protected override void OnPreRender(EventArgs e)
		{
			// Done at PreRender so that New or Edit called by a postback event this request
			// decides whether Delete shows.
			ButtonDelete.Visible = Mode == ModeTypes.Update;
			base.OnPreRender(e);
		}
	}
}
