namespace Dorledex.Components
{
	using System.Web.UI.WebControls;

	public partial class Functions
	{
		/// <summary>
		/// Selects the item of that value; false when the list has none (Coral's helper).
		/// </summary>
		public static bool SelectItemInDropDownListByValue(DropDownList dropDownList, string value)
		{
			return Coral.Components.Functions.SelectItemInDropDownListByValue(dropDownList, value);
		}
	}
}
