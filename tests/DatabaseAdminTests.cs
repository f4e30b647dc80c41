using System;
using System.Data.SqlClient;
using System.IO;
using Talteria.CRM.Core.Entities;
using Talteria.CRM.Core.Services;
using Xunit;

namespace Tests
{
	// Tests that change the whole database run alone, after the tests of the other classes.
	[CollectionDefinition("Whole database", DisableParallelization = true)]
	public class WholeDatabase { }

	// 015 DatabaseSettingsServices as the manager's buttons call it (009 FormMain, FormRestoreDatabase),
	// through the SQL Server stand-in and MariaDB. Each test leaves the database as it found it.
	[Collection("Whole database")]
	public class DatabaseAdminTests
	{
		static object Scalar(string sql, object value)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				if (value != null) cmd.Parameters.AddWithValue("@p", value);
				c.Open();
				object o = cmd.ExecuteScalar();
				return o is DBNull ? null : o;
			}
		}

		static string Config(string key)
		{
			return (string)Scalar("SELECT ConfigValue FROM CONFIG WHERE ConfigKey = @p", key);
		}

		static int Count(string table)
		{
			return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM " + table, null));
		}

		[Fact]
		public void BacksUpTheDatabaseAndRestoresTheBackup()
		{
			DatabaseSettingsServices.AddKey("BackupTest", "before");
			string file = DatabaseSettingsServices.BackupDatabase();
			DatabaseSettingsServices.AddKey("BackupTest", "after");
			DatabaseSettingsServices.AddKey("BackupTestNew", "after");

			Assert.Contains(DatabaseSettingsServices.GetBackups(), delegate(Backup b) { return b.FileName == file; });
			DatabaseSettingsServices.RestoreDatabase(file);

			Assert.Equal("before", Config("BackupTest"));
			Assert.Null(Config("BackupTestNew"));
		}

		[Fact]
		public void DeletesAllDataButTheConfigurationAndTheUsers()
		{
			string file = DatabaseSettingsServices.BackupDatabase();
			Scalar("INSERT INTO FileImages (Id, FileName) VALUES (@p, 'export.xls')", Guid.NewGuid());
			try
			{
				DatabaseSettingsServices.DeleteDatabase();
				Assert.Equal(0, Count("FileImages"));
				Assert.NotEqual(0, Count("Users"));
				Assert.NotEqual(0, Count("HomePages"));
			}
			finally
			{
				DatabaseSettingsServices.RestoreDatabase(file);
			}
		}

		[Fact]
		public void ExportsTheConfigurationAndImportsItAgain()
		{
			string value = "O'Neil <&> \"quoted\"\r\nline 2";
			DatabaseSettingsServices.AddKey("ExportTest", value);
			int homePages = Count("HomePages");
			Exception error = null;
			DatabaseSettingsServices.ActionError onError = delegate(DatabaseSettingsServices.ETypeOfAction type, Exception e) { error = e; };
			DatabaseSettingsServices.OnActionError += onError;
			try
			{
				DatabaseSettingsServices.ToFile = DatabaseSettingsServices.FromFile = Path.GetTempFileName();
				DatabaseSettingsServices.ExportConfig();
				DatabaseSettingsServices.AddKey("ExportTest", "changed");
				DatabaseSettingsServices.AddKey("ExportTestNew", "new");
				DatabaseSettingsServices.ImportConfig();
			}
			finally
			{
				DatabaseSettingsServices.OnActionError -= onError;
				File.Delete(DatabaseSettingsServices.ToFile);
			}

			Assert.Null(error);
			Assert.Equal(value, Config("ExportTest"));
			Assert.Null(Config("ExportTestNew"));
			Assert.Equal(homePages, Count("HomePages"));
		}
	}
}
