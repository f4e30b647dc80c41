using System;
using System.Web.UI.WebControls;

using Pharma.Services;

namespace Dorledex.DesktopModules.Pharma
{
	/// <summary>
	/// Treatment statistics tab of the person detail: the doctor's (IdContact) patient counts per
	/// drug.
	/// </summary>
	public class TreatmentStatisticsListControl : System.Web.UI.UserControl
	{
		protected DataGrid dgStatistics;

		private Guid idContact = Guid.Empty;
		public Guid IdContact
		{
			get { return idContact; }
			set { idContact = value; }
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			dgStatistics.Columns[0].HeaderText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Drug"];
			dgStatistics.Columns[1].HeaderText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_PatientCount"];
			dgStatistics.Columns[2].HeaderText = ASPNetPortal._.__["PHARMA_TreatmentStatistics_Submitter"];
			dgStatistics.DataSource = TreatmentStatisticsServices.GetTreatmentStatisticsForUser(IdContact);
			dgStatistics.DataBind();
		}
	}
}
