using System;
using System.Web.UI.WebControls;
using ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls;
using Ixleria.Core;
using Ixleria.Core.Customization.UserFields;

namespace Dorledex.DesktopModules.Customization
{
	/// <summary>
	/// One user field (ColumnName, set in the markup) of an entity under the field's name: with
	/// DisplayMode EnableWithDescriptionAndLabel its editor control and its value as text, with
	/// DisableWithDescription (or any other mode) the value only. GetUserField may be called again
	/// after the mode changes; SaveUserField stores the editor's value for the entity.
	/// </summary>
	public class UserFieldLoaderControl : System.Web.UI.UserControl
	{
		protected Label DescriptionLabel;
		protected PlaceHolder EditorPlaceHolder;
		public Label ValueLabel;

		private string columnName;
		private DisplayMode displayMode = DisplayMode.EnableWithDescriptionAndLabel;
		private ExternalTypes externalType;
		private UserField userField;
		private ReportDefinitionBaseControl editor;

		public string ColumnName
		{
			get { return columnName; }
			set { columnName = value; }
		}

		public DisplayMode DisplayMode
		{
			get { return displayMode; }
			set { displayMode = value; }
		}

		public void GetUserField(IKeyEntity entity, ExternalTypes externalType)
		{
			this.externalType = externalType;
			EditorPlaceHolder.Controls.Clear();
			editor = null;
			userField = entity == null ? null : Services.Load(new KeyEntity(entity.PrimaryId, externalType), columnName);
			if (userField == null)
			{
				Visible = false;
				return;
			}

			Visible = true;
			DescriptionLabel.Text = userField.FieldName;
			string text = userField.Text;
			ValueLabel.Text = text.Length > 0 ? text : userField.UfValue;

			if (displayMode != DisplayMode.EnableWithDescriptionAndLabel || userField.EditorControlName.Length == 0)
				return;
			editor = LoadControl(userField.EditorControlName) as ReportDefinitionBaseControl;
			if (editor == null)
				return;
			editor.ID = "Editor";
			editor.Entity = userField.Entity;
			editor.Required = userField.Required;
			editor.GetLookupFromUserField(userField);
			EditorPlaceHolder.Controls.Add(editor);
			if (!IsPostBack)
				editor.ControlValue = editor is ReportDefinitionListBoxExControl ? (object)userField.UfValue.Split(';') : userField.UfValue;
		}

		public void SaveUserField(IKeyEntity entity)
		{
			if (editor == null || entity == null)
				return;
			string value = Convert.ToString(editor.ControlValue);
			if (editor.ControlValue is Array)
			{
				value = string.Empty;
				foreach (object item in (Array)editor.ControlValue)
					value += item + ";";
			}
			if (value == Dorledex.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionDropDownControl.DefaultDropDownValue)
				value = string.Empty;
			userField.Entity = new KeyEntity(entity.PrimaryId, externalType);
			userField.UfValue = value;
			userField.Update();
		}
	}
}
