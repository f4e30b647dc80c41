namespace Dorledex.Components
{
	using System.Web.UI;

	public partial class Functions
	{
		/// <summary>
		/// Puts the controls (e.g. a module's function panel) into the container (e.g. the
		/// OtherFunctions of a listing), each once.
		/// </summary>
		public static void AddControlsToChildControlsCollection(Control container, params Control[] controls)
		{
			foreach (Control control in controls)
				if (!container.Controls.Contains(control))
					container.Controls.Add(control);
		}
	}
}
