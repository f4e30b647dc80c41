namespace Dorledex.Components
{
	using System.Web.UI;

	public partial class Functions
	{
		/// <summary>
		/// Puts the controls (e.g. a module's function panel) into the container (e.g. the
		/// OtherFunctions of a listing), each once. An empty control takes a moved control's place
		/// in its parent, so that the parent's children keep the indexes by which their view state
		/// is saved and loaded back (callers move the panel after the view state is loaded).
		/// </summary>
		public static void AddControlsToChildControlsCollection(Control container, params Control[] controls)
		{
			foreach (Control control in controls)
				if (!container.Controls.Contains(control))
				{
					if (control.Parent != null)
						control.Parent.Controls.AddAt(control.Parent.Controls.IndexOf(control), new Control());
					container.Controls.Add(control);
				}
		}
	}
}
