using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Configuration;
using System.Data.SqlClient;
using ASPNetPortal;
using TALTERIA.CRM.Dorledex.MapService;
using MapService = TALTERIA.CRM.Dorledex.MapService;
using Talteria.CRM.Core.Licensing;

namespace Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports
{
	/// <summary>
	/// Shared base for map reports: number formatting plus creating the map service and its output
	/// settings.
	/// </summary>
	public class RegionReportControl : System.Web.UI.UserControl
	{
		/// <summary>
		/// One map region: an ID, a data count, a summed total and the polygon references that draw
		/// it.
		/// </summary>
		protected class Region
		{
			private int m_ID;
			/// <summary>
			/// Уникален идентификатор на главен итем от картата.
			/// </summary>
			public int ID
			{
				get { return m_ID; }
			}
			private int m_Count;
			/// <summary>
			/// Количество данни, които описват този регион.
			/// </summary>
			public int Count
			{
				get { return m_Count; }
			}
			private decimal m_Total;
			/// <summary>
			/// Сума от стойностите на данните, показани в този регион.
			/// </summary>
			public decimal Total
			{
				get { return m_Total; }
			}
			private ArrayList m_Polygons;
			/// <summary>
			/// Колекция от герографски полигони, за които е валиден този обект.
			/// </summary>
			public ArrayList Polygons
			{
				get { return m_Polygons; }
			}

			private Region() {}
			/// <summary>
			/// Създава нов обект от типа на класа и инициализира полетата му.
			/// </summary>
			/// <param name="id">Unique ID of a region-item in the map.</param>
			/// <param name="count">The number of the data which belongs to this region.</param>
			/// <param name="total">The sum of the values in the data in this region.</param>
			public Region(int id, int count, decimal total)
			{
				m_ID = id;
				m_Count = count;
				m_Total = total;
				m_Polygons = new ArrayList();
			}
			/// <summary>
			/// Създава обект, който апроксимира този обект в абстрактна географско описание, което се връща към сървиса и се разглежда като "регион на картата".
			/// </summary>
			/// <returns>Географско описание на обекта.</returns>
			public GeoValueRegion CreateValueRegion()
			{
				GeoValueRegion Result = new GeoValueRegion();
				Result.Value = m_Total;
				// The list must hold only GeoPolygonRefByID items, or this typed copy throws.
				Result.PolygonIDs = (GeoPolygonRefByID[])m_Polygons.ToArray(typeof(GeoPolygonRefByID));
				// An empty array, not null, so that no inline polygons are sent with the region.
				Result.Polygons = new GeoPolygon[0];
				return Result;
			}
		}
		/// <summary>
		/// Форматира стойността за пари по местния формат за пари с интервали в неанглоезичен вариант.
		/// </summary>
		/// <param name="value">Стойността, която ще се показва.</param>
		/// <returns>Форматираната стойност.</returns>
		protected string FormatCurrency(decimal value)
		{
			// Space grouping with the invariant decimal point; for example, 1234567.8 gives "1 234
			// 568" followed by the licensed currency, since "#,0" rounds to whole units.
			NumberFormatInfo info = new NumberFormatInfo();
			info.NumberGroupSeparator = " ";
			return string.Format(info, "{0:#,0} {1}", value, License.Currency);
		}
		/// <summary>
		/// Форматира стойността за цифрово число по местния формат за пари с интервали в неанглоезичен вариант.
		/// </summary>
		/// <param name="count">Стойността, която ще се показва.</param>
		/// <returns>Форматираната стойност.</returns>
		protected string FormatNumber(int count)
		{
			NumberFormatInfo info = new NumberFormatInfo();
			info.NumberGroupSeparator = " ";
			// For example, 12345 gives "12 345" and 5 gives "5".
			return string.Format(info, "{0:#,0}", count);
		}
		/// <summary>
		/// Създава инициализираност обект за конфигурация на резултатите от интерфейса му.
		/// </summary>
		/// <returns>Инициализираният обект, при спазване изискванията на сервиза.</returns>
		protected HtmlOutputSettings CreateOutputSettings()
		{
			string GoogleAPIKey = ConfigurationSettings.AppSettings["GoogleAPIKey"];
			HtmlOutputSettings settings = new HtmlOutputSettings();
			// Defaults for all map reports; callers may override single fields, such as the width.
			settings.MapWidth = 650;
			settings.MapHeight = 400;
			settings.CentralLatitude = System.Convert.ToDecimal(49.75);
			settings.CentralLongitude = System.Convert.ToDecimal(15.5);
			settings.Zoom = 7;
			settings.GoogleAPIKey = GoogleAPIKey;
			// Passes the request thread's culture so the map is rendered in the user's language.
			settings.LCID = Thread.CurrentThread.CurrentCulture.LCID;
			settings.MapProxyUrl = TALTERIA.CRM.Dorledex.MapProxy.Url;
			return settings;
		}

		protected MapService.Service CreateService()
		{
			MapService.Service Result = new MapService.Service();
			Result.Url = ConfigurationSettings.AppSettings["MapReportServiceUrl"];
			return Result;
		}
	}
}
