namespace Dorledex.Components
{
	using System.Web.UI;
	using System.Web.UI.WebControls;

	public partial class Functions
	{
		/// <summary>
		/// Puts the controls (e.g. a module's function panel) into the container (e.g. the
		/// OtherFunctions of a listing), each once. An empty place holder keeps each moved control's
		/// place among its former siblings, so that a page moving them after its view state was loaded
		/// (in Load) finds the view state of the siblings, and of the moved control, where it left it.
		/// The moved controls' text (literal controls) gives up the automatic IDs that Mono numbered in
		/// the naming container it left (ASP.NET gives text none): beside the new container's own
		/// they would repeat its names, and its FindControl then finds none of the moved buttons.
		/// </summary>
		public static void AddControlsToChildControlsCollection(Control container, params Control[] controls)
		{
			foreach (Control control in controls)
				if (!container.Controls.Contains(control))
				{
					if (control.Parent != null)
					{
						PlaceHolder place = new PlaceHolder();
						place.ID = control.ID + "_Place";
						control.Parent.Controls.AddAt(control.Parent.Controls.IndexOf(control), place);
					}
					ClearTextIDs(control);
					container.Controls.Add(control);
				}
		}

		private static void ClearTextIDs(Control control)
		{
			if (control is LiteralControl)
				control.ID = null;
			else if (!(control is INamingContainer))
				foreach (Control child in control.Controls)
					ClearTextIDs(child);
		}
	}
}
