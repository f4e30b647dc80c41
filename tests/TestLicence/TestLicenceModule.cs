// Tests only: builds a License from the tests' own data with the
// License(DataRow, DataRowCollection) constructor and puts it where Portal.portalBase keeps it, by
// reflection, at the start of each request. Added to the web.config of a copy of the site by tests/host.sh.
using System;
using System.Data;
using System.Reflection;
using System.Runtime.Serialization;
using System.Web;
using ASPNetPortal;
using Talteria.CRM.Core.Licensing;

namespace Tests
{
	public class TestLicenceModule : IHttpModule
	{
		private static PortalBase portalBase;

		public void Init(HttpApplication application)
		{
			lock (typeof(TestLicenceModule))
				if (portalBase == null)
				{
					portalBase = (PortalBase)FormatterServices.GetUninitializedObject(typeof(PortalBase));
					typeof(PortalBase).GetField("license", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(portalBase, BuildLicense());
				}
			application.BeginRequest += new EventHandler(OnBeginRequest);
		}

		public void Dispose()
		{
		}

		private static void OnBeginRequest(object sender, EventArgs e)
		{
			typeof(Portal).GetField("portalbase", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, portalBase);
			License.CurrentLicence = portalBase.License;
		}

		private static License BuildLicense()
		{
			DataTable licence = new DataTable();
			foreach (string column in new string[] { "id_License", "id_Contact", "Customer", "CustomerName", "IssuedBy", "ProductType", "OldLicense", "LicenseKey", "CreatedDate", "Version" })
				licence.Columns.Add(column);
			licence.Columns.Add("ExpireDate", typeof(DateTime));
			licence.Columns.Add("MaintenanceDate", typeof(DateTime));
			DataRow row = licence.NewRow();
			row["id_License"] = 1;
			row["id_Contact"] = Guid.NewGuid().ToString();
			row["Customer"] = "TEST";
			row["CustomerName"] = "Test customer";
			row["IssuedBy"] = "tests";
			row["ProductType"] = License.ProductTypes.CRM_NET.ToString();
			row["OldLicense"] = "false";
			row["LicenseKey"] = "";
			row["CreatedDate"] = DateTime.Today.ToString();
			row["Version"] = License.Versions.Ver_50_AndLater.ToString();
			row["ExpireDate"] = DateTime.Today.AddYears(1);
			row["MaintenanceDate"] = DBNull.Value;

			DataTable subsystems = new DataTable();
			subsystems.Columns.Add("Id");
			subsystems.Columns.Add("Name");
			subsystems.Columns.Add("NumberOfUsers");
			foreach (Subsystem subsystem in License.AllSubsystems)
				subsystems.Rows.Add(new object[] { subsystem.Id, subsystem.Name, "100" });
			// subsystems that only their callers name (License.Subsystems), not the key's list: the researches
			// menu, the firm detail's projects tab, the opportunity detail's vehicle offers tab
			subsystems.Rows.Add(new object[] { License.Subsystems.PharmaResearches.ToString(), "Pharma researches", "100" });
			subsystems.Rows.Add(new object[] { License.Subsystems.Projects.ToString(), "Projects", "100" });
			subsystems.Rows.Add(new object[] { License.Subsystems.Kriticky_Zpusob_Obchodovani.ToString(), "Kriticky zpusob obchodovani", "100" });
			return new License(row, subsystems.Rows);
		}
	}
}
