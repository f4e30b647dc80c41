namespace Dorledex.Components
{
	using System.Web.UI;

	public partial class Functions
	{
		/// <summary>
		/// Moves the controls into the parent's child controls (e.g. a module's function buttons
		/// into the toolbar cell of its listing).
		/// </summary>
		public static void AddControlsToChildControlsCollection(Control parent, params Control[] controls)
		{
			foreach (Control control in controls)
				parent.Controls.Add(control);
		}
	}
}
