using System;
using System.Web.UI.WebControls;

using Pharma.DataLayer;

namespace Dorledex.DesktopModules.Pharma
{
	/// <summary>
	/// References tab of the person detail: the references given to the contact (IdContact).
	/// </summary>
	public class ReferenceListControl : System.Web.UI.UserControl
	{
		protected DataGrid dgReferences;

		private Guid idContact = Guid.Empty;
		public Guid IdContact
		{
			get { return idContact; }
			set { idContact = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			dgReferences.Columns[0].HeaderText = ASPNetPortal._.__["PHARMA_References_Type"];
			dgReferences.Columns[1].HeaderText = ASPNetPortal._.__["PHARMA_References_From"];
			dgReferences.Columns[2].HeaderText = ASPNetPortal._.__["PHARMA_References_CreatedDate"];
			dgReferences.DataSource = ReferencesDataLayer.GetReferencesForCustomer(IdContact);
			dgReferences.DataBind();
		}
	}
}
