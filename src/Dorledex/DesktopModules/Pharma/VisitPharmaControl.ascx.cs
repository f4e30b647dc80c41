namespace Dorledex.DesktopModules.Pharma
{
	using System;
	using System.Collections;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	using ASPNetPortal;
	using Ixleria.Torlafen.Activities.Entities;
	using Ixleria.Torlafen.Activities.Services;
	using Ixleria.Torlafen.Activities.Shared;

	using global::Pharma.DataLayer;
	using global::Pharma.Entities;
	using global::Pharma.Services;

	/// <summary>
	/// The pharma part of a saved visit (event) in the event editor, shown with the pharma subsystem:
	/// the visit's result (the event result types; while the event can be changed), the shares in which the drugs were promoted at
	/// it, and the promotional material the user handed out at it (taken from his stock, not below
	/// zero for counted material) with the movements recorded for the visit.
	/// </summary>
	public class VisitPharmaControl : UserControl
	{
		protected Panel PanelPharma;
		protected DropDownList DropDownListResult;
		protected Repeater RepeaterDrugs;
		protected Repeater RepeaterMaterial;
		protected Repeater RepeaterMovements;
		protected Button ButtonSavePharma;
		protected Label LabelError;

		/// <summary>
		/// Returns 0 when idEvent is missing or not an integer, which hides the panel in
		/// OnPreRender.
		/// </summary>
		private int EventId
		{
			get { return Functions.IsConvertibleToInt32(Request["idEvent"]) ? int.Parse(Request["idEvent"]) : 0; }
		}

		/// <summary>
		/// Empty text counts as 0. Other non-numeric text throws.
		/// </summary>
		private static int Count(string text)
		{
			return text.Trim().Length == 0 ? 0 : int.Parse(text.Trim());
		}

		private void ButtonSavePharma_Click(object sender, EventArgs e)
		{
			// The result is written back only when the list was enabled, that is, when the event
			// could be changed at first load.
			if (DropDownListResult.Enabled)
			{
				IEvent ev = EventServices.GetEventByPrimaryKey(EventId);
				// Choosing the empty first item clears the event's result.
				ev.IdEventResult = DropDownListResult.SelectedValue.Length == 0 ? NullableInt.Null : new NullableInt(int.Parse(DropDownListResult.SelectedValue));
				EventServices.UpDateEvent(ev);
			}

			// Drugs with an empty or 0 share are left out of the saved set.
			ArrayList promotions = new ArrayList();
			foreach (RepeaterItem item in RepeaterDrugs.Items)
			{
				int percentage = Count(((TextBox)item.FindControl("TextBoxPercentage")).Text);
				if (percentage > 0)
					promotions.Add(new DrugPromotion(EventId, int.Parse(((HtmlInputHidden)item.FindControl("HiddenDrug")).Value), percentage));
			}
			DrugPromotionServices.SaveActivityDrugPromotion(EventId, (DrugPromotion[])promotions.ToArray(typeof(DrugPromotion)));

			foreach (RepeaterItem item in RepeaterMaterial.Items)
			{
				TextBox handedOut = (TextBox)item.FindControl("TextBoxHandedOut");
				int count = Count(handedOut.Text);
				// Zero or negative counts record nothing.
				if (count <= 0)
					continue;
				RegisteredMaterial material = StockServices.GetMaterialByPrimaryKey(new Guid(((HtmlInputHidden)item.FindControl("HiddenMaterial")).Value));
				// Handing out is a negative movement: handing out 3 moves -3.
				StockMovement movement = new StockMovement(PortalSecurity.UserId, material, EventId, -count);
				// Material without TrackAmount is recorded with no stock row, so no balance check
				// applies.
				if (!material.TrackAmount)
				{
					StockServices.ChangeUsersStock(movement);
					continue;
				}
				StockItem stock = null;
				// This is the user's own stock row of this material. It stays null when he holds
				// none and is passed on as it is.
				foreach (StockItem owned in StockServices.GetStockForUser(PortalSecurity.UserId))
					if (owned.Id_Material == material.PrimaryKey)
						stock = owned;
				try
				{
					StockServices.ChangeUsersStock(movement, stock);
				}
				catch (InvalidStockMovementException)
				{
					LabelError.Text = ASPNetPortal._.__["PHARMA_PromoStock_NotEnough"];
				}
			}
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			// Shown only for a saved event (id > 0) and when the license allows the pharma
			// subsystem.
			PanelPharma.Visible = EventId > 0 && ((ASPNetPortal.Portal)Page).portalBase.License.IsSubsystemAllowed(Talteria.CRM.Core.Licensing.License.Subsystems.Pharma);
			if (!PanelPharma.Visible)
				return;
			ButtonSavePharma.Text = ASPNetPortal._.__["PHARMA_VisitPharma_Save"];
			// The result and shares are loaded once, so on postback the boxes keep what was typed.
			// Material and movements are rebound on every request, after the save.
			if (!IsPostBack)
			{
				DropDownListResult.DataSource = ActivitiesDataLayer.GetEventResultTypes(new NullableBoolean(true));
				DropDownListResult.DataTextField = "Name";
				DropDownListResult.DataValueField = "id_ActivityResult";
				DropDownListResult.DataBind();
				DropDownListResult.Items.Insert(0, new ListItem(string.Empty, string.Empty));
				IEvent ev = EventServices.GetEventByPrimaryKey(EventId);
				// the result is kept on the event, which can't be changed once past (unless its type allows it)
				DropDownListResult.Enabled = ev.IsEditable();
				// A stored result that is no longer among the listed types leaves the empty item
				// selected.
				if (!ev.IdEventResult.IsNull && DropDownListResult.Items.FindByValue(ev.IdEventResult.ToInt().ToString()) != null)
					DropDownListResult.SelectedValue = ev.IdEventResult.ToInt().ToString();

				Hashtable percentages = new Hashtable();
				foreach (DrugPromotion promotion in DrugPromotionServices.ListActivityDrugPromotion(EventId))
					percentages[promotion.DrugId] = promotion.Percentage;
				RepeaterDrugs.DataSource = Products.ListAllActiveItems();
				RepeaterDrugs.DataBind();
				foreach (RepeaterItem item in RepeaterDrugs.Items)
				{
					object percentage = percentages[int.Parse(((HtmlInputHidden)item.FindControl("HiddenDrug")).Value)];
					// Drugs without a stored share keep an empty box.
					if (percentage != null)
						((TextBox)item.FindControl("TextBoxPercentage")).Text = percentage.ToString();
				}
			}
			RepeaterMaterial.DataSource = StockServices.GetStockForUserOnEvent(PortalSecurity.UserId);
			RepeaterMaterial.DataBind();
			RepeaterMovements.DataSource = StockServices.GetMovementsForEvent(EventId);
			RepeaterMovements.DataBind();
		}

		override protected void OnInit(EventArgs e)
		{
			ButtonSavePharma.Click += new EventHandler(ButtonSavePharma_Click);
			base.OnInit(e);
		}
	}
}
