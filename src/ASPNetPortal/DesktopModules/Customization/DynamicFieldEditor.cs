namespace ASPNetPortal.DesktopModules.Customization
{
	/// <summary>
	/// Editor of one dynamic field of an entity (Ixleria.Core.Customization.DynamicFields). Nothing
	/// in the program places it; its event arguments (DynamicFieldEditorEventArgs) name what the
	/// editor asks its host to do with the field.
	/// </summary>
	public class DynamicFieldEditor : System.Web.UI.UserControl
	{
		public enum ModeTypes
		{
			Insert,
			Update,
			Delete
		}
	}
}
