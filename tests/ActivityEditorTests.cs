using System;
using System.Data.SqlClient;
using Xunit;

namespace Tests
{
	// Event and task editors: a new task / event posted with a subject lands in ACT_Activity.
	[Collection("web")]
	public class ActivityEditorTests
	{
		private readonly WebSites sites;

		public ActivityEditorTests(WebSites sites)
		{
			this.sites = sites;
		}

		static object Scalar(string sql, object value)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				cmd.Parameters.AddWithValue("@p", value);
				c.Open();
				return cmd.ExecuteScalar();
			}
		}

		[Fact]
		public void ANewTaskAndANewEventPostedWithASubjectAreSaved()
		{
			// The GUID suffix makes the subject unique, so the lookup by Text finds only the row
			// this run saved.
			string task = "Úkol " + Guid.NewGuid().ToString("N");
			WebSite.Page page = sites.Licensed.Get("DesktopModules/Activities/EditTask.aspx?IdTaskType=3", "admin");
			Assert.Equal(200, page.Status);
			page = sites.Licensed.Post(page, "admin", "EditTask1$txtSubject", task, "EditTask1$lbTaskType", "3",
				"EditTask1$lbPriority", "1", "EditTask1$txtFinishDate", "2026-12-20", "EditTask1$ButtonSave", "OK");
			Assert.Equal(200, page.Status);
			Assert.Contains(task, page.Body);
			// The task editor's row is stored with ActivityKind 1 and the event editor's with 0.
			Assert.Equal(1, Convert.ToInt32(Scalar("SELECT TaskPriority FROM ACT_Activity WHERE ActivityKind = 1 AND Text = @p", task)));

			string ev = "Schůzka " + Guid.NewGuid().ToString("N");
			page = sites.Licensed.Get("DesktopModules/Activities/EditEvent.aspx?type=1", "admin");
			Assert.Equal(200, page.Status);
			page = sites.Licensed.Post(page, "admin", "EditEventControl$txtSubject", ev, "EditEventControl$lbActivityType", "1",
				"EditEventControl$txtDate", "2026-12-21", "EditEventControl$txtStartTime", "9:30", "EditEventControl$lbDuration", "60",
				"EditEventControl$ButtonSave", "OK");
			Assert.Equal(200, page.Status);
			// The finish is derived from start plus duration: 9:30 + 60 minutes gives 10:30 on the
			// posted date.
			Assert.Equal(new DateTime(2026, 12, 21, 10, 30, 0), Convert.ToDateTime(Scalar("SELECT FinishDate FROM ACT_Activity WHERE ActivityKind = 0 AND Text = @p", ev)));
		}
	}
}
