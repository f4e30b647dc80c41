using System;
using Talteria.CRM.Core.Entities;
using Talteria.CRM.Core.Services;
using Xunit;

namespace Tests
{
	// UserServices through the SQL Server stand-in and MariaDB (db/01-core.sql).
	public class UserServicesTests
	{
		[Fact]
		public void CreatesAUserAndReadsItBack()
		{
			// A GUID makes the login unique on each run. It is stored in Email and must be found
			// again by its lower-cased form.
			string login = "DOMAIN\\User" + Guid.NewGuid().ToString("N");
			User user = new User();
			user.Name = "Jana Nová";
			user.Email = login;
			user.InternalEmail = "jana.nova@example.com";
			user.TaskListSettings = 3;
			user.LanguageCulture = "cs-CZ";

			// A user without an id is created, and the new id is returned.
			int id = UserServices.UpdateUser(user);

			User read = UserServices.GetUserById(id);
			Assert.Equal("Jana Nová", read.Name);
			Assert.Equal("jana.nova@example.com", read.InternalEmail);
			Assert.Equal(3, read.TaskListSettings);
			Assert.Equal("cs-CZ", read.LanguageCulture);
			// CreatedDate is filled by the store, not by the caller.
			Assert.False(read.CreatedDate.IsNull);
			Assert.Equal(id, UserServices.GetUserByLoginName(login.ToLower()).UserID);
		}
	}
}
