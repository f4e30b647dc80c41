namespace Dorledex.DesktopModules.Pharma
{
	using System;
	using System.Collections;
	using System.Web.UI.WebControls;

	using ASPNetPortal;
	using Ixleria.Torlafen.Contacts.Support;
	using Talteria.CRM.Core.Entities;
	using Talteria.CRM.Core.Services;

	using global::Pharma.Entities;
	using global::Pharma.Services;

	/// <summary>
	/// Module of the representatives' stock of promotional material: a representative sees his
	/// pieces of each material and records pieces taken in (a positive count) or handed out (a
	/// negative one; not below what he has of a counted material); the administrator sees the
	/// stock of every representative.
	/// </summary>
	public class PromoStockControl : PortalModuleControl
	{
		protected DataGrid dgStock;
		protected Panel PanelMovement;
		protected DropDownList DropDownListMaterial;
		protected TextBox TextBoxCount;
		protected Button ButtonMove;
		protected Label LabelError;

		private bool IsRepresentant
		{
			get { return PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Representant_PHARMA); }
		}

		private void ButtonMove_Click(object sender, EventArgs e)
		{
			// The count must be an integer. It is positive for pieces taken in and negative for
			// pieces handed out.
			RegisteredMaterial material = StockServices.GetMaterialByPrimaryKey(new Guid(DropDownListMaterial.SelectedValue));
			StockMovement movement = new StockMovement(PortalSecurity.UserId, material, Research.NullInt, int.Parse(TextBoxCount.Text.Trim()));
			// A material without TrackAmount is recorded without any stock check. The count box is
			// not cleared in this case.
			if (!material.TrackAmount)
			{
				StockServices.ChangeUsersStock(movement);
				return;
			}
			// Finds the user's current stock of this material. It stays null if he has none, and
			// the last match wins.
			StockItem item = null;
			foreach (StockItem stock in StockServices.GetStockForUser(PortalSecurity.UserId))
				if (stock.Id_Material == material.PrimaryKey)
					item = stock;
			try
			{
				// The box is cleared only on success, so a refused count stays in place for
				// correction.
				StockServices.ChangeUsersStock(movement, item);
				TextBoxCount.Text = string.Empty;
			}
			catch (InvalidStockMovementException)
			{
				LabelError.Text = ASPNetPortal._.__["PHARMA_PromoStock_NotEnough"];
			}
		}

		/// <summary>
		/// Binding in prerender, after the click handler, shows the movement just recorded.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			ArrayList users = new ArrayList();
			// An administrator sees all PHARMA representatives; any other user sees only his own
			// stock.
			if (PortalSecurity.IsInRole(PortalSecurity.EnumRoles.Administrator))
				foreach (User user in UserServices.GetUserByRole(PortalSecurity.EnumRoles.Representant_PHARMA))
					users.Add(user.UserID);
			else
				users.Add(PortalSecurity.UserId);
			dgStock.Columns[0].HeaderText = ASPNetPortal._.__["PHARMA_PromoStock_Representant"];
			dgStock.Columns[1].HeaderText = ASPNetPortal._.__["PHARMA_PromoStock_Material"];
			dgStock.Columns[2].HeaderText = ASPNetPortal._.__["PHARMA_PromoStock_Amount"];
			// ToArray(typeof(int)) requires every id in the list to be an int.
			dgStock.DataSource = StockServices.GetStockForUsers((int[])users.ToArray(typeof(int)));
			dgStock.DataBind();
			// Only representatives get the movement form.
			PanelMovement.Visible = IsRepresentant;
			ButtonMove.Text = ASPNetPortal._.__["PHARMA_PromoStock_Move"];
			// The list is filled only while empty, so a postback does not rebind it and lose the
			// posted selection.
			if (DropDownListMaterial.Items.Count == 0)
			{
				DropDownListMaterial.DataSource = StockServices.GetRegisteredMaterial(new NullableBool(true), NullableBool.Null);
				DropDownListMaterial.DataTextField = "Name";
				DropDownListMaterial.DataValueField = "id_Material";
				DropDownListMaterial.DataBind();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonMove.Click += new EventHandler(ButtonMove_Click);
			base.OnInit(e);
		}
	}
}
