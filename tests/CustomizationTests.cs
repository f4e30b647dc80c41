/*
 * Calls the customization services directly and checks their results against rows the tests write
 * with Sql. The user field tests insert rows with fresh GUID keys and read them back through the
 * column names the services report. The list and dynamic field tests create their own tables named
 * by NewTable, so runs do not share list data. The required switch test puts the shared field
 * "Smlouva" back to not required in finally.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Core;
using Ixleria.Core.Customization.DynamicFields;
using Ixleria.Core.Customization.Lists;
using Xunit;
using MoneyS3Item = Dorledex.MoneyS3.Entities.TypeOfTableItem;
using RequireSwitch = Ixleria.Core.Customization.RequireSwitch.Services;
using UserFields = Ixleria.Core.Customization.UserFields;

namespace Tests
{
	// The customization library (Ixleria.Core.Customization) through the SQL Server stand-in and MariaDB (db/11-customization.sql).
	public class CustomizationTests
	{
		internal static object Sql(string sql, params object[] values)
		{
			using (SqlConnection conn = new SqlConnection(System.Configuration.ConfigurationManager.AppSettings["ConnectionString"]))
			{
				SqlCommand cmd = new SqlCommand(sql, conn);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				conn.Open();
				return cmd.ExecuteScalar();
			}
		}

		static string NewTable()
		{
			// Twelve hex digits of a GUID in the dashless "N" format give a 19-character name,
			// such as "UF_Test" followed by those digits.
			return "UF_Test" + Guid.NewGuid().ToString("N").Substring(0, 12);
		}

		[Fact]
		public void MoneyS3KeysAndCategoriesAreTheUserFieldsTheSettingsName()
		{
			string firm = Guid.NewGuid().ToString(), person = Guid.NewGuid().ToString();
			Sql("INSERT INTO UserField (ExternalId, ExternalType, AdrKlice, FirmCategory) VALUES (@p0, 3, 'ODB;DOD;', 'I;')", firm);
			Sql("INSERT INTO UserField (ExternalId, ExternalType, AdrKliceOsoba) VALUES (@p0, 1, 'OSB;')", person);
			IKeyEntity firmKey = new KeyEntity(firm, ExternalTypes.Firm), personKey = new KeyEntity(person, ExternalTypes.Person);

			// The same table item maps to a different column for a firm and for a person, and an
			// item with no column gives "".
			Assert.Equal("AdrKlice", UserFields.Services.GetColumnName(firmKey, MoneyS3Item.ADDRESS));
			Assert.Equal("AdrKliceOsoba", UserFields.Services.GetColumnName(personKey, MoneyS3Item.ADDRESS));
			Assert.Equal("Cinnosti", UserFields.Services.GetColumnName(firmKey, MoneyS3Item.ACTIVITY));
			Assert.Equal("", UserFields.Services.GetColumnName(firmKey, MoneyS3Item.HeadQuarters));
			Hashtable keys = UserFields.Services.GetTableItemsForEntity(firmKey, MoneyS3Item.ADDRESS);
			// "ODB;DOD;" yields exactly two keys, so the empty piece after the last ';' does not
			// become a key.
			Assert.Equal(2, keys.Count);
			Assert.True(keys.ContainsKey("ODB") && keys.ContainsKey("DOD"));
			Assert.True(UserFields.Services.GetTableItemsForEntity(personKey, MoneyS3Item.ADDRESS).ContainsKey("OSB"));
			Assert.Equal("I;", UserFields.Services.GetUserValueForEntity(firmKey, UserFields.Services.GetColumnName(firmKey, MoneyS3Item.FIRMCATEGORY)));
			// No category was inserted for the person, so the value comes back as "".
			Assert.Equal("", UserFields.Services.GetUserValueForEntity(personKey, UserFields.Services.GetColumnName(personKey, MoneyS3Item.PERSONCATEGORY)));
		}

		[Fact]
		public void ExpectedReceiptOfABusinessOpportunityAndTheColumnsOfAnEntityType()
		{
			object id = Sql("INSERT INTO ACT_BusinessOpportunity (Name, CustomerId, ExpectedReceipts, CreatedDate) VALUES ('Dodávka pecí', @p0, 125000.5, NOW()); SELECT LAST_INSERT_ID()", Guid.NewGuid());

			Assert.Equal(125000.5m, UserFields.UserFieldsDB.GetExpectedReceipt(id.ToString()));
			// An id with no opportunity gives 0 rather than an exception.
			Assert.Equal(0m, UserFields.UserFieldsDB.GetExpectedReceipt("-1"));

			// ExternalTypes is passed as its int value; the returned table has a ColumnName
			// column.
			DataTable columns = UserFields.UserFieldsDB.GetColumnsByExternalType((int)ExternalTypes.Firm);
			System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
			foreach (DataRow row in columns.Rows)
				names.Add((string)row["ColumnName"]);
			Assert.Contains("Velikost", names);
			Assert.Contains("KodPartn", names);
			Assert.DoesNotContain("Zajmy", names);
		}

		[Fact]
		public void MandatorySwitchesAreSetAndReadForStandardAndUserFields()
		{
			// A random field name means that no switch left from earlier runs can affect the first
			// check.
			string field = "Field" + Guid.NewGuid().ToString("N").Substring(0, 8);
			Assert.False(RequireSwitch.IsRequire(field));
			RequireSwitch.SetRequireSwitchFieldValue(field, true);
			Assert.True(RequireSwitch.IsRequire(field));
			RequireSwitch.SetRequireSwitchFieldValue(field, false);
			Assert.False(RequireSwitch.IsRequire(field));

			Assert.False(RequireSwitch.UF_IsRequire("Smlouva"));
			RequireSwitch.UF_SetRequireSwitchFieldValue("Smlouva", true);
			try
			{
				Assert.True(RequireSwitch.UF_IsRequire("Smlouva"));
				// The required switch also shows in the Required property of the field as loaded
				// for business opportunities.
				Assert.True(UserFields.Services.Load(ExternalTypes.BusinessOpportunity, "Smlouva").Required);
			}
			finally
			{
				RequireSwitch.UF_SetRequireSwitchFieldValue("Smlouva", false);
			}
			Assert.False(RequireSwitch.UF_IsRequire("Smlouva"));
			Assert.False(RequireSwitch.UF_IsRequire("NoSuchColumn"));
		}

		[Fact]
		public void SimpleListCreatesUpdatesAndDeletesItsItemsAndDeactivatesOneInUse()
		{
			string table = NewTable();
			// The layout GeneralSimpleList is used with here: key id_Item, text Value and flag
			// IsActive. The "Use" table references items through a foreign key.
			Sql("CREATE TABLE " + table + " (id_Item INT AUTO_INCREMENT PRIMARY KEY, Value VARCHAR(512) NOT NULL, IsActive BOOLEAN NOT NULL)");
			Sql("CREATE TABLE " + table + "Use (id INT AUTO_INCREMENT PRIMARY KEY, id_Item INT NOT NULL, FOREIGN KEY (id_Item) REFERENCES " + table + " (id_Item))");
			IGeneralSimpleList list = new GeneralSimpleList(table);

			IListItem alfa = list.CreateItem(new Ixleria.Core.Customization.Lists.ListItem("Alfa", true));
			IListItem beta = list.CreateItem(new Ixleria.Core.Customization.Lists.ListItem("Beta", false));
			Assert.Equal(2, list.ListItems().Length);
			Assert.Single(list.ListActiveItems());
			Assert.Equal("Alfa", list.ListActiveItems()[0].Value);
			// The duplicate check ignores case: "alfa" is refused because "Alfa" exists.
			Assert.Throws<ListItemAlreadyExistsException>(delegate { list.CreateItem(new Ixleria.Core.Customization.Lists.ListItem("alfa", true)); });

			// UpDateItem takes the key from beta and both renames it and makes it active.
			IListItem gama = list.UpDateItem(new Ixleria.Core.Customization.Lists.ListItem(beta.Key, "Gama", true));
			Assert.Equal("Gama", list.GetItemByKey(beta.Key).Value);
			Assert.True(gama.IsActive);
			Assert.Equal(2, list.ListActiveItems().Length);

			Sql("INSERT INTO " + table + "Use (id_Item) VALUES (@p0)", alfa.Key);
			// The reference in the Use table keeps Alfa in the table; DeleteItem deactivates it
			// instead of removing it.
			list.DeleteItem(alfa.Key);
			Assert.False(list.GetItemByKey(alfa.Key).IsActive);
			// Gama has no reference and is removed, leaving only the inactive Alfa.
			list.DeleteItem(gama.Key);
			Assert.Single(list.ListItems());
			Assert.Empty(list.ListActiveItems());

			// a missing value fails before the list is locked: another thread still adds an item
			Assert.Throws<NullReferenceException>(delegate { list.GetItemByValue(null); });
			Assert.Throws<NullReferenceException>(delegate { list.IsItemExisting(null); });
			Exception error = null;
			// Exceptions on another thread do not reach the test runner, so the thread records any
			// error and the test checks it after Join.
			System.Threading.Thread writer = new System.Threading.Thread(delegate()
			{
				try { list.CreateItem(new Ixleria.Core.Customization.Lists.ListItem("Delta", true)); }
				catch (Exception e) { error = e; }
			});
			writer.Start();
			writer.Join();
			Assert.Null(error);
		}

		[Fact]
		public void DynamicFieldsKeepTheirOrderWhenAddedUpdatedAndRemoved()
		{
			string types = NewTable(), values = types + "Value";
			Sql("CREATE TABLE " + types + " (id_Item INT AUTO_INCREMENT PRIMARY KEY, Value VARCHAR(512) NOT NULL, IsActive BOOLEAN NOT NULL)");
			// The values are keyed by entity and value type; FieldValue is limited to 20
			// characters and FieldOrder holds the position.
			Sql("CREATE TABLE " + values + " (id_Entity INT NOT NULL, id_ValueType INT NOT NULL, FieldValue VARCHAR(20) NULL, FieldOrder INT NOT NULL, PRIMARY KEY (id_Entity, id_ValueType))");
			IGeneralSimpleList typeList = new GeneralSimpleList(types);
			int phone = typeList.CreateItem(new Ixleria.Core.Customization.Lists.ListItem("Telefon", true)).Key;
			int mail = typeList.CreateItem(new Ixleria.Core.Customization.Lists.ListItem("E-mail", true)).Key;
			int fax = typeList.CreateItem(new Ixleria.Core.Customization.Lists.ListItem("Fax", true)).Key;
			int web = typeList.CreateItem(new Ixleria.Core.Customization.Lists.ListItem("Web", true)).Key;
			// The fields of entity 7, stored in the values table, with their types taken from
			// typeList.
			IEntityDynamicFields fields = new EntityDynamicFields(7, values, typeList);

			fields.AddField(phone, "603 111 222", 1);
			fields.AddField(mail, "a@b.cz", 2);
			fields.AddField(fax, "222 333 444", 3);
			Assert.Equal("Web", Assert.Single(fields.NotDefinedFields()).Value);
			// Adding at position 2 pushes E-mail and Fax down: Telefon 1, Web 2, E-mail 3, Fax 4.
			fields.AddField(web, "www.b.cz", 2);
			Assert.Equal("Telefon Web E-mail Fax", Order(fields));

			// Moving Fax from 4 to 1 shifts the rest down by one: Fax, Telefon, Web, E-mail.
			Assert.Equal(1, fields.UpdateField(fax, "222 333 445", 1).Order);
			Assert.Equal("Fax Telefon Web E-mail", Order(fields));
			// Moving Telefon from 2 to 4 shifts Web and E-mail up: Fax, Web, E-mail, Telefon.
			fields.UpdateField(phone, "603 111 223", 4);
			Assert.Equal("Fax Web E-mail Telefon", Order(fields));
			Assert.Equal("603 111 223", fields.GetField(phone).Value);

			// Removing Web at position 2 closes the gap, so the orders run 1 to 3 again.
			fields.RemoveField(web);
			Assert.Equal("Fax E-mail Telefon", Order(fields));
			Assert.Equal("Web", Assert.Single(fields.NotDefinedFields()).Value);

			// a change the database refuses (the value is too long) is reported and leaves the orders as they were
			Assert.ThrowsAny<Exception>(delegate { fields.UpdateField(mail, new string('x', 30), 1); });
			Assert.Equal("Fax E-mail Telefon", Order(fields));
		}

		/// <summary>
		/// Joins the type names in ListFields order with spaces and asserts that the orders run 1,
		/// 2, 3 with no gap or repeat.
		/// </summary>
		static string Order(IEntityDynamicFields fields)
		{
			string order = "";
			int i = 1;
			foreach (IDynamicField field in fields.ListFields())
			{
				Assert.Equal(i++, field.Order);
				order += (order.Length > 0 ? " " : "") + field.ValueType.Value;
			}
			return order;
		}
	}
}
