using System;
using System.Web.UI.WebControls;
using Ixleria.Torlafen.Contacts.DataLayer;
using Ixleria.Torlafen.Contacts.Support;

namespace Dorledex.DesktopModules.Contacts
{
	/// <summary>
	/// The software products (licences, maintenance, support) of the contact IdContact or of the
	/// person IdPerson, from proc_SW_GetProducts.
	/// </summary>
	public abstract class SWProductsControl : ASPNetPortal.PortalModuleControl
	{
		protected Repeater RepeaterProducts;

		private NullableGuid idContact = NullableGuid.Null;
		private NullableGuid idPerson = NullableGuid.Null;

		public NullableGuid IdContact
		{
			get { return idContact; }
			set { idContact = value; }
		}

		public NullableGuid IdPerson
		{
			get { return idPerson; }
			set { idPerson = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			RepeaterProducts.DataSource = SwProductsDB.GetProduct(idContact, idPerson, 0);
			RepeaterProducts.DataBind();
			base.OnPreRender(e);
		}
	}
}
