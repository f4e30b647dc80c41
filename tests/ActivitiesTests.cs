using System;
using System.Collections;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using Talteria.CRM.Core.Services;
using ASPNetPortal;
using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Services;
using Ixleria.Torlafen.Activities.Shared;
using Xunit;

namespace Tests
{
	// The activities (Ixleria.Torlafen.Activities) through the SQL Server stand-in and MariaDB (db/04-activities.sql).
	public class ActivitiesTests
	{
		[Fact]
		public void ACreatedTaskIsListedAmongTheOwnersOpenTasks()
		{
			// the signed-in administrator of the seed, with his id where the portal keeps it after sign-in
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
			Hashtable userIds = (Hashtable)typeof(PortalSecurity).GetField("UserIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			userIds["admin"] = UserServices.GetUserByLoginName("admin").UserID;
			int owner = PortalSecurity.UserId;
			// The Guid makes the text differ on every run, so a task left by an earlier run cannot
			// satisfy the text assertion.
			string text = "Zavolat klientovi " + Guid.NewGuid().ToString("N");
			ITask task = new Ixleria.Torlafen.Activities.Entities.Task(owner, text, "Nabídka", null, 3, -1,
				NullableGuid.Null, NullableGuid.Null, NullableDateTime.Null, new NullableDateTime(DateTime.Today.AddDays(2)),
				0, NullableDateTime.Null, NullableDateTime.Null, NullableDateTime.Null, Ixleria.Torlafen.Activities.Entities.Task.Priorities.High);

			ITask created = TaskServices.CreateTask(task);

			IActivity[] open = ActivityServices.ListAllOpenTasksForUser(owner);
			// The open tasks may include ones from earlier runs; the primary key picks out the one
			// created here.
			IActivity listed = Array.Find(open, delegate(IActivity a) { return a.PrimaryKey == created.PrimaryKey; });
			Assert.NotNull(listed);
			Assert.Equal(text, listed.Text);
			Assert.Equal("Nabídka", listed.PublicNote);
			Assert.Equal(Ixleria.Torlafen.Activities.Entities.Task.Priorities.High, ((ITask)listed).Priority);
			// The expected date is taken again here, so a run that crosses midnight after creating
			// the task fails.
			Assert.Equal(DateTime.Today.AddDays(2), listed.FinishDate.GetDateTime);
			Assert.Equal(owner, listed.CreatedBy);
		}
	}
}
