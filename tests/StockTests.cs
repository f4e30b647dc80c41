using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Security.Principal;
using System.Threading;
using ASPNetPortal;
using IEvent = Ixleria.Torlafen.Activities.Entities.IEvent;
using Ixleria.Torlafen.Activities.Services;
using Talteria.CRM.Core.Localization;
using Talteria.CRM.Core.Services;
using Talteria.CRM.Stock.DataLayer;
using Talteria.CRM.Stock.Entities;
using Xunit;

namespace Tests
{
	// The stock data layer (Talteria.CRM.Stock) through the SQL Server stand-in and MariaDB (db/13-stock.sql), in
	// the Czech culture; the localized names go to the Languages files of the tests' folder.
	public class StockTests : IDisposable
	{
		/// <summary>
		/// This is captured before the constructor switches to cs-CZ, and Dispose puts it back.
		/// xUnit makes a new instance for each test, so every test starts in cs-CZ.
		/// </summary>
		private readonly CultureInfo culture = Thread.CurrentThread.CurrentCulture;
		/// <summary>
		/// A per-instance code of "T" plus 8 hex digits lets products and categories from earlier
		/// runs sit in the same database without matching GetProduct(code).
		/// </summary>
		private readonly string code = "T" + Guid.NewGuid().ToString("N").Substring(0, 8);

		// The seeded firm and its person of db/03-contacts.sql.
		private static readonly Guid Firm = new Guid("3b0c5e7a-0000-4000-8000-000000000001");
		private static readonly Guid Person = new Guid("3b0c5e7a-0000-4000-8000-000000000002");

		public StockTests()
		{
			Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
		}

		public void Dispose()
		{
			Thread.CurrentThread.CurrentCulture = culture;
		}

		// Products, their categories, units and statuses.
		[Fact]
		public void AProductIsCreatedUpdatedAndListedInItsCategoryAndStatus()
		{
			ProductHierarchy category = ProductHierarchyDB.CreateProductHierarchy("Pečivo " + code, 0);
			// The price goes in as a float and is read back as a decimal: 2.5f becomes 2.5m.
			ProductDB.CreateProduct("Rohlík", "Bílé pečivo", code, 2.5f, 1, 1, category.Id);

			Product product = ProductDB.GetProduct(code);
			Assert.Equal("Rohlík", product.Name);
			Assert.Equal(2.5m, product.Price);

			ProductDB.UpdateProduct(product.id, "Rohlík tukový", product.L_Name, "Tukové pečivo", code, 3f, 2, 2, category.Id);
			Product read = ProductDB.GetProduct(product.id);
			Assert.Equal("Rohlík tukový", read.Name);
			Assert.Equal("Tukové pečivo", read.Description);
			Assert.Equal(3m, read.Price);
			Assert.Equal(2, read.id_MeasurementUnits);

			Assert.Equal(product.id, Assert.Single(ProductDB.GetProductByHierarchyParentID(category.Id)).id);
			Assert.Contains(ProductDB.GetAllProducts(), delegate(Product p) { return p.id == product.id; });
			DBStatus[] statuses = DBStatusDB.GetAllDBStatus();
			// The checks below index the statuses by this order, with 0 as "Aktivní" and 1 as
			// "Vyřazený".
			Assert.Equal(new string[] { "Aktivní", "Vyřazený" }, Array.ConvertAll(statuses, delegate(DBStatus s) { return s.Name; }));
			Assert.DoesNotContain(ProductDB.GetActiveProducts(statuses[0]), delegate(Product p) { return p.id == product.id; });
			Assert.Contains(ProductDB.GetActiveProducts(statuses[1]), delegate(Product p) { return p.id == product.id; });
		}

		// Updating a name changes only the current language's text; deleting a category drops its name.
		[Fact]
		public void ACategoryKeepsItsNamePerLanguageUntilItIsDeleted()
		{
			ProductHierarchy category = ProductHierarchyDB.CreateProductHierarchy("Nápoje " + code, 0);
			// The update runs under en-GB, so it must change only the English text. Back in cs-CZ,
			// the Czech name is unchanged.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
			category.CategoryName = "Drinks " + code;
			ProductHierarchyDB.UpdateProductHierarchy(category);
			Assert.Equal("Drinks " + code, ProductHierarchyDB.GetProductHierarchyById(category.Id).CategoryName);
			Thread.CurrentThread.CurrentCulture = new CultureInfo("cs-CZ");
			Assert.Equal("Nápoje " + code, ProductHierarchyDB.GetProductHierarchyById(category.Id).CategoryName);

			ProductHierarchyDB.DeleteProductHierarchy(category);
			Assert.DoesNotContain(ProductHierarchyDB.GetAllProductHierarchy(), delegate(ProductHierarchy h) { return h.Id == category.Id; });
			// Once the category is deleted, its localization key translates to itself, meaning no
			// text is left for it.
			Assert.Equal(category.L_CategoryName, Translator.ReturnLocString(category.L_CategoryName));
		}

		[Fact]
		public void UnitsComeInTheCurrentCultureAndBillStatusesByTheirId()
		{
			// Unit 1 is "ks" in cs-CZ and "pcs" in en-GB. Exactly three units are seeded.
			Assert.Equal("ks", MeasurementUnitsDB.GetMeasurementUnitsByID(1).Name);
			Assert.Equal(3, MeasurementUnitsDB.GetAllMeasurementUnits().Length);
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-GB");
			Assert.Equal("pcs", MeasurementUnitsDB.GetMeasurementUnitsByID(1).Name);
			// Under en-GB the bill status name is still the Czech one.
			Assert.Equal("Stornovaný", DBStatusDB.GetDBStatus(2).Name);
		}

		private static int SignIn()
		{
			// PortalSecurity.UserId resolves the principal's name through the private static
			// UserIds table, so that table is filled directly. If the field is renamed, GetField
			// returns null and this line throws.
			Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity("admin"), new string[0]);
			Hashtable userIds = (Hashtable)typeof(PortalSecurity).GetField("UserIds", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			userIds["admin"] = UserServices.GetUserByLoginName("admin").UserID;
			return PortalSecurity.UserId;
		}

		// A delivery bill with its movements and its event; updated, then cancelled.
		[Fact]
		public void ADeliveryBillIsIssuedWithItsEventAndCancelledByReversingItsMovements()
		{
			int user = SignIn();
			ProductDB.CreateProduct("Chléb", "", code, 30f, 1, 1, 0);
			Product bread = ProductDB.GetProduct(code);
			XTypes issue = XTypesDB.GetXType(1);
			DeliveryBills bill = new DeliveryBills(user, Person, Firm, DateTime.Today, null);
			// Both movements are issues (XType 1) of the same product, with quantities 5 and 2.
			bill.Transactions = new Transactions[] { new Transactions(bill, bread.id, 5, issue), new Transactions(bill, bread.id, 2, issue) };

			DeliveryBillsDB.CreateDeliveryBillList(bill);

			// Storing the bill also creates an event whose text is the bill id.
			IEvent evt = EventServices.GetEventByDeliveryBillId(bill.id);
			Assert.Equal(Constants.activityTypeNewDeliveryBillID, evt.ActivityTypeId);
			Assert.Equal(bill.id.ToString(), evt.Text);
			Assert.Contains(DeliveryBillsDB.GetDeliveryBillsForCustomer(Firm), delegate(DeliveryBills b) { return b.id == bill.id; });
			Assert.Contains(DeliveryBillsDB.GetAllDeliveryBills(), delegate(DeliveryBills b) { return b.id == bill.id; });
			DeliveryBills read = DeliveryBillsDB.GetDeliveryBillsByID(bill.id.ToString());
			Assert.Equal(new decimal[] { 5, 2 }, Array.ConvertAll(read.Transactions, delegate(Transactions t) { return t.Quantity; }));

			read.ModifiedBy = user;
			read.DeliveryDate = DateTime.Today.AddDays(1);
			DeliveryBillsDB.UpdateDeliveryBillList(read);
			DeliveryBillsDB.CancelDeliveryBillList(DeliveryBillsDB.GetDeliveryBillsByID(bill.id));

			DeliveryBills cancelled = DeliveryBillsDB.GetDeliveryBillsByID(bill.id);
			Assert.Equal(2, cancelled.id_stock_DBStatus);
			Assert.Equal(DateTime.Today.AddDays(1), cancelled.DeliveryDate);
			// Cancelling sets status 2 and keeps the date from the update. It keeps the movements
			// and appends negated copies in the same order, each with XType 2.
			Assert.Equal(new decimal[] { 5, 2, -5, -2 }, Array.ConvertAll(cancelled.Transactions, delegate(Transactions t) { return t.Quantity; }));
			Assert.Equal(2, cancelled.Transactions[3].XType.id);
			Assert.Equal(Constants.activityTypeCancelledDeliveryBillID, EventServices.GetEventByDeliveryBillId(bill.id).ActivityTypeId);
		}

		// A movement that can't be stored takes its bill back with it: nothing of the bill stays.
		[Fact]
		public void ABillWhoseMovementFailsIsNotStored()
		{
			int user = SignIn();
			// A fresh customer makes the emptiness check below see only this bill.
			Guid customer = Guid.NewGuid();
			DeliveryBills bill = new DeliveryBills(user, Person, customer, DateTime.Today, null);
			// The second movement has no XType, so storing it throws after the bill and the first
			// movement have been written. The test requires all of it to be rolled back.
			bill.Transactions = new Transactions[] { new Transactions(bill, 1, 1, XTypesDB.GetXType(1)), new Transactions(bill, 1, 1, null) };

			Assert.Throws<NullReferenceException>(delegate { DeliveryBillsDB.CreateDeliveryBillList(bill); });

			Assert.Empty(DeliveryBillsDB.GetDeliveryBillsForCustomer(customer));
		}
	}
}
