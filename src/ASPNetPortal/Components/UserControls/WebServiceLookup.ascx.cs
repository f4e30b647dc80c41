namespace ASPNetPortal.Components.UserControls
{
	using System;
	using System.Web.UI.WebControls;
	using Talteria.CRM.Core.Localization;

	/// <summary>
	/// Drop-down chooser whose first item is the "choose" default item (UseNewDefaultListItem);
	/// Value and Text are those of the chosen item.
	/// </summary>
	public abstract class WebServiceLookup : System.Web.UI.UserControl
	{
		public DropDownList DropDownListWSChooser;
		private Label _AttachedLabel = null;

		public event EventHandler SelectedIndexChanged;

		public bool UseNewDefaultListItem
		{
			get { return ViewState["UseNewDefaultListItem"] == null ? true : (bool)ViewState["UseNewDefaultListItem"]; }
			set { ViewState["UseNewDefaultListItem"] = value; }
		}

		public bool IsDefaultItemSelected
		{
			get { return DropDownListWSChooser.SelectedItem == null || (UseNewDefaultListItem && DropDownListWSChooser.SelectedIndex == 0 && DropDownListWSChooser.SelectedValue.Length == 0); }
		}

		/// <summary>The value of the chosen item; setting a value not in the list adds it.</summary>
		public string Value
		{
			get { return DropDownListWSChooser.SelectedItem == null ? string.Empty : DropDownListWSChooser.SelectedValue; }
			set
			{
				if (DropDownListWSChooser.Items.FindByValue(value) == null)
					DropDownListWSChooser.Items.Add(new ListItem(value, value));
				DropDownListWSChooser.SelectedValue = value;
			}
		}

		public string Text
		{
			get { return DropDownListWSChooser.SelectedItem == null ? string.Empty : DropDownListWSChooser.SelectedItem.Text; }
			set
			{
				if (DropDownListWSChooser.SelectedItem != null && !IsDefaultItemSelected)
					DropDownListWSChooser.SelectedItem.Text = value;
			}
		}

		public Label AttachedLabel
		{
			get { return _AttachedLabel; }
			set { _AttachedLabel = value; }
		}

		protected override void OnInit(EventArgs e)
		{
			DropDownListWSChooser.SelectedIndexChanged += new EventHandler(DropDownListWSChooser_SelectedIndexChanged);
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			// The browser's lookup adds the found items to the list: a posted value that is not in
			// the list the server sent is the one chosen.
			string posted = IsPostBack ? Request.Form[DropDownListWSChooser.UniqueID] : null;
			if (posted != null && posted.Length > 0 && DropDownListWSChooser.Items.FindByValue(posted) == null)
				Value = posted;
			if (UseNewDefaultListItem && (DropDownListWSChooser.Items.Count == 0 || DropDownListWSChooser.Items[0].Value.Length > 0))
				DropDownListWSChooser.Items.Insert(0, new ListItem(Translator.ReturnLocString("COMPONENTS_WebServiceLookup_DefaultItem"), string.Empty));
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (_AttachedLabel != null)
				_AttachedLabel.Attributes["for"] = DropDownListWSChooser.ClientID;
		}

		private void DropDownListWSChooser_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SelectedIndexChanged != null)
				SelectedIndexChanged(this, e);
		}
	}
}
