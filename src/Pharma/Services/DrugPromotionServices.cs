using System.Data;
using Pharma.Entities;
using Pharma.DataLayer;

using Talteria.CRM.Core;

namespace Pharma.Services
{
	/// <summary>
	/// Thin service over DrugPromotionDataLayer for the drug promotions linked to an activity.
	/// </summary>
	public class DrugPromotionServices
	{
		/// <summary>
		/// This method provides Service for function ListActivityDrugPromotion
		/// </summary>
		public static DrugPromotion[] ListActivityDrugPromotion(int activityPrimaryKey)
		{
			DataTable dt = DrugPromotionDataLayer.ListActivityDrugPromotion (activityPrimaryKey);
			// Builds one DrugPromotion per row of the returned table.
			return DrugPromotion.DataToInstances(dt);
		}

		/// <summary>
		/// This method provides Service for function SaveActivityDrugPromotion
		/// </summary>
		public static void SaveActivityDrugPromotion(int activityPrimaryKey, DrugPromotion[] arrayOfPromotion)
		{
			// Hands the whole array to the data layer in one call.
			DrugPromotionDataLayer.SaveActivityDrugPromotion(activityPrimaryKey, arrayOfPromotion);	
		}
	}
}
