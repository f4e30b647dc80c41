/*
 * Fills a year drop-down and a dependent month drop-down from yyyymm integers and keeps them
 * linked in the browser. OnPreRender groups the months by year and binds both lists on the first
 * request. It then attaches each year's month array to the matching year option by script. Finally
 * it wires the year list's onchange to a shared function that rebuilds the month list.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using JSONSharp;
using JSONSharp.Values;
using JSONSharp.Collections;
using System.Text;

namespace ASPNetPortal.Components.WebControls
{
	public class YearMonthCombo : System.Web.UI.UserControl
	{
		/// <summary>
		/// These IDs are resolved with Page.FindControl and must name DropDownLists.
		/// </summary>
		string m_YearComboID;
		string m_MonthComboID;
		/// <summary>
		/// Set only through YearMonth; OnPreRender reads its Length, so it must be assigned before
		/// rendering.
		/// </summary>
		int[] m_YearMonth;

		public string YearComboID
		{
			get { return m_YearComboID; }
			set { m_YearComboID = value; }
		}

		public string MonthComboID
		{
			get { return m_MonthComboID; }
			set { m_MonthComboID = value; }
		}

		public int[] YearMonth
		{
			set { m_YearMonth = value; }
		}

		public YearMonthCombo()
		{
			
		}

		protected override void OnPreRender(EventArgs e)
		{
			if (m_YearMonth.Length > 0)
			{
				DropDownList comboYear = (DropDownList) Page.FindControl(m_YearComboID);
				DropDownList comboMonth = (DropDownList) Page.FindControl(m_MonthComboID);
				SortedList arYears = new SortedList(10);
				ArrayList arMonths = null;
				foreach (int currYM in m_YearMonth)
				{
					// E.g. 200403 gives year 2004 and month 3, stored as "03".
					int y = currYM / 100;
					int m = currYM % 100;
					if (!arYears.ContainsKey(y))
						arYears.Add(y, new ArrayList(12));
					ArrayList tMonths = (ArrayList)arYears[y];
					// After the loop this holds the months of the year from the last input entry,
					// which seed the month list.
					arMonths = tMonths;
					// Inserting at index 0 reverses input order, so months supplied in ascending
					// order appear in descending order within each year.
					tMonths.Insert(0, m.ToString("00"));				
				}
				// On postback the lists are not rebound and keep the items they already hold.
				if (!IsPostBack)
				{
					comboYear.DataSource = arYears.Keys;
					comboYear.DataBind();
					comboMonth.DataSource = arMonths;
					comboMonth.DataBind();
				}

				StringBuilder ys = new StringBuilder(200);
				ys.Append("\r\n<script type=\"text/javascript\">\r\n// <![CDATA[\r\nwindow.attachEvent('onload', function() {\r\n");

				// i follows SortedList's ascending key order, the same order bound to the year
				// list, so option i receives that year's months.
				int i = 0;
				foreach (ArrayList yearMonths in arYears.Values)
				{
					JSONArrayCollection months = new JSONArrayCollection();
					foreach (string currMonth in yearMonths)
						months.Add(new JSONStringValue(currMonth));
					ys.AppendFormat("document.getElementById('{0}').options[{1}].months = {2};\n",
						comboYear.ClientID, i, months.ToString());
					i++;
				}				
				ys.Append("\r\n});\r\n// ]]>\r\n</script>");				

				// Keyed with the year combo ID so each instance gets its own block, while the
				// shared RebindMonthCombo below is registered once.
				Page.RegisterClientScriptBlock(typeof(YearMonthCombo).FullName + YearComboID, ys.ToString());
				Page.RegisterClientScriptBlock(typeof(YearMonthCombo).FullName, @"
<script type=""text/javascript"">
// <![CDATA[
function RebindMonthCombo(oYearCombo, sMonthCombo) {
  var oMonthCombo = document.getElementById(sMonthCombo);
  var aMonths = oYearCombo.options[oYearCombo.selectedIndex].months;
  oMonthCombo.options.length = 0;
  for(var i = 0; i < aMonths.length; i++) {
    var anOption = document.createElement(""OPTION"");
    oMonthCombo.options.add(anOption);
    anOption.innerText = aMonths[i];
    anOption.Value = aMonths[i];
  }
}
// ]]>
</script>");
				// Changing the year empties the month list and refills it from the months attached
				// to the chosen option.
				comboYear.Attributes.Add("onchange", string.Format(@"RebindMonthCombo(this,'{0}')", comboMonth.ClientID));
			}
		}
	}
}
