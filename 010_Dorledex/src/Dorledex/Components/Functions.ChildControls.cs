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
					container.Controls.Add(control);
				}
		}
	}
}
