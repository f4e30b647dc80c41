namespace Talteria.CRM.Stock.Entities
{
	/// <summary>
	/// The activity types of the events that record delivery bills (seeded in db/13-stock.sql).
	/// </summary>
	public class Constants
	{
		public const int activityTypeNewDeliveryBillID = 1300;
		public const int activityTypeCancelledDeliveryBillID = 1301;
	}
}
