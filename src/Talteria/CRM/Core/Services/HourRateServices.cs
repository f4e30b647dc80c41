using System.Data;

using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Core.Entities;

namespace Talteria.CRM.Core.Services
{
	/// <summary>
	/// Representation of HourRate Services class.
	/// </summary>
	public class HourRateServices
	{
        #region Get HourRates
        /// <summary>
        /// Gets all HourRates
        /// </summary>
        /// <returns></returns>
		public static HourRate[] GetAllHourRates()
		{
			// Maps every row returned by the data layer to an HourRate.
			DataTable table = HourRateDataLayer.GetAllHourRates();
            return HourRate.GetObjectFromDataTable(table);
		}
        #endregion
	}
}
