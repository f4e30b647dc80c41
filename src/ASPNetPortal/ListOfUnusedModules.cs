using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal
{
	/// <summary>
	/// A pick list beside an edit field; the picked entry's address goes into FieldWithUrl.
	/// </summary>
	public class ListOfUnusedModules : UserControl
	{
		private TextBox fieldWithUrl;

		public TextBox FieldWithUrl
		{
			get { return fieldWithUrl; }
			set { fieldWithUrl = value; }
		}
	}
}
