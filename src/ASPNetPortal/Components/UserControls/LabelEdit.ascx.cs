namespace ASPNetPortal.Components.UserControls
{
	using System;
	using System.Web.UI.WebControls;
	using Talteria.CRM.Core.Localization;

	/// <summary>
	/// Text box with its required-field validator (enabled by Required, or from the browser by
	/// ValidatorEnable on RequiredField) and the label that captions it.
	/// </summary>
	public abstract class LabelEdit : System.Web.UI.UserControl
	{
		public TextBox TextBox1;
		public RequiredFieldValidator RequiredField;
		private Label _AttachedLabel = null;

		public string Text
		{
			get { return TextBox1.Text; }
			set { TextBox1.Text = value; }
		}

		public TextBox TextBox
		{
			get { return TextBox1; }
		}

		/// <summary>The caption label: clicking it focuses the text box.</summary>
		public Label AttachedLabel
		{
			get { return _AttachedLabel; }
			set { _AttachedLabel = value; }
		}

		public bool Enabled
		{
			get { return TextBox1.Enabled; }
			set { TextBox1.Enabled = value; }
		}

		public bool ReadOnly
		{
			get { return TextBox1.ReadOnly; }
			set { TextBox1.ReadOnly = value; }
		}

		public bool Required
		{
			get { return RequiredField.Enabled; }
			set { RequiredField.Enabled = value; }
		}

		public string ErrorMessage
		{
			get { return RequiredField.ErrorMessage; }
			set { RequiredField.ErrorMessage = Translator.ReturnLocString(value); }
		}

		public override void DataBind()
		{
			TextBox1.DataBind();
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			if (_AttachedLabel != null)
				_AttachedLabel.Attributes["for"] = TextBox1.ClientID;
		}
	}
}
