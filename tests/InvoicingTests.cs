using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;
using Ixleria.Invoicing.Entities;
using Ixleria.Invoicing.Services;
using Talteria.CRM.Invoicing.Entities;
using Xunit;

namespace Tests
{
	// The Money S3 store of Ixleria.Invoicing and a firm's Money S3 totals: an issued invoice as
	// Money S3 exports it is stored for the firm, which then owes it, in the year it was issued.
	public class InvoicingTests
	{
		[Fact]
		public void StoresAMoneyS3InvoiceAndTotalsItForTheFirm()
		{
			Guid firm = Guid.NewGuid();
			string xml = "<MoneyData><SeznamFaktVyd><FaktVyd><Doklad>" + firm.ToString().Substring(0, 8) + "</Doklad>"
				+ "<Popis>Service</Popis><Vystaveno>2024-03-01</Vystaveno><Splatno>2024-03-15</Splatno><Proplatit>121</Proplatit>"
				+ "<SouhrnDPH><Zaklad22>100</Zaklad22><DPH22>21</DPH22></SouhrnDPH><SeznamPolozek><Polozka><Popis>Work</Popis>"
				+ "<PocetMJ>2</PocetMJ><SazbaDPH>21</SazbaDPH><Cena>50</Cena><Poradi>1</Poradi></Polozka></SeznamPolozek></FaktVyd></SeznamFaktVyd></MoneyData>";
			MoneyData data = (MoneyData)new XmlSerializer(typeof(MoneyData)).Deserialize(new StringReader(xml));

			int id = InvoiceServices.CreateInvoice(new Ixleria.Invoicing.Entities.Invoice(data.SeznamFaktVyd.FaktVyd[0], firm, false));

			Assert.Equal(121m, InvoiceServices.GetSendingInvoicingOutstanding(firm));
			DataTable summary = InvoiceServices.GetSendingInvoicingSummary(firm, false);
			Assert.Equal("2024:100", summary.Rows[0]["Year"] + ":" + Convert.ToDecimal(summary.Rows[0]["Amount"]).ToString("0"));
			Assert.Equal(2m, InvoiceItemServices.GetItemsForInvoice(id)[0].Amount);
		}

		static object Sql(string sql, params object[] values)
		{
			using (SqlConnection c = ASPNetPortal.Connections.Portal)
			{
				SqlCommand cmd = new SqlCommand(sql, c);
				for (int i = 0; i < values.Length; i++)
					cmd.Parameters.AddWithValue("@p" + i, values[i]);
				c.Open();
				return cmd.ExecuteScalar();
			}
		}

		// An invoice of the firm: incoming or issued, number, issue and due date, amount and what is
		// left to pay (paid when nothing is); its id.
		static int Invoice(Guid firm, bool incoming, string number, DateTime issued, DateTime due, decimal amount, decimal toBePaid)
		{
			return Convert.ToInt32(Sql("INSERT INTO INV_Invoice (id_Contact, Incoming, Number, Description, DatumVystaveni, DatumSplatnosti, DatumUhrady, Amount, DPH, ToBePaid) "
				+ "VALUES (@p0, @p1, @p2, @p2, @p3, @p4, @p5, @p6, 0, @p7); SELECT LAST_INSERT_ID()", firm, incoming, number, issued, due, toBePaid == 0 ? (object)due : DBNull.Value, amount, toBePaid));
		}

		// The invoice reading API of Talteria.CRM.Invoicing: an invoice by id
		// and its items, the firm's issued invoices by date of issue and its received ones, its
		// outstanding amount and yearly summary, all issued invoices and the empty invoicing.
		[Fact]
		public void TheInvoiceReadingApiReadsAFirmsInvoicesByDateOfIssueWithTheirItems()
		{
			Guid firm = Guid.NewGuid();
			string code = firm.ToString("N").Substring(0, 8);
			int december = Invoice(firm, false, "A-" + code, new DateTime(2025, 12, 20), new DateTime(2026, 1, 10), 1000m, 1000m);
			Invoice(firm, false, "B-" + code, new DateTime(2026, 2, 1), new DateTime(2026, 2, 15), 400m, 0m);
			Invoice(firm, true, "C-" + code, new DateTime(2026, 2, 1), new DateTime(2026, 2, 15), 300m, 300m);
			Sql("INSERT INTO INV_InvoiceItem (id_Invoice, Description, Amount, PriceForUnitWithoutVATRate, VATRate, `Order`) VALUES (@p0, 'Hosting', 2, 500, 21, 1)", december);

			Talteria.CRM.Invoicing.Entities.Invoice invoice = Talteria.CRM.Invoicing.Services.InvoiceServices.GetInvoiceById(december.ToString());
			Assert.Equal("A-" + code + "|1000|False", invoice.Number + "|" + invoice.ToBePaid.ToString("0") + "|" + invoice.IsPaid);
			Assert.Equal(500m, Talteria.CRM.Invoicing.Services.InvoiceItemServices.GetItemsForInvoice(december.ToString())[0].PriceForUnitWithoutVATRate);

			// by the date of issue: the December invoice due in January is one of 2025
			Talteria.CRM.Invoicing.Entities.IInvoice[] issued = Talteria.CRM.Invoicing.Services.InvoiceServices.GetIssuedInvoicesForFirm(firm,
				new Ixleria.Torlafen.Contacts.Support.NullableDateTime(new DateTime(2025, 1, 1)), new Ixleria.Torlafen.Contacts.Support.NullableDateTime(new DateTime(2025, 12, 31)));
			Assert.Equal("A-" + code, Assert.Single(issued).Number);
			Assert.Equal("C-" + code, Assert.Single(Talteria.CRM.Invoicing.Services.InvoiceServices.GetReceivedInvoicesForFirm(firm,
				Ixleria.Torlafen.Contacts.Support.NullableDateTime.Null, Ixleria.Torlafen.Contacts.Support.NullableDateTime.Null)).Number);
			Assert.Equal(1000m, Talteria.CRM.Invoicing.Services.InvoiceServices.GetIssuedInvoicesOutstanding(firm));
			DataTable summary = Talteria.CRM.Invoicing.Services.InvoiceServices.GetIssuedInvoicesSummary(firm, false);
			Assert.Equal("2026:400|2025:1000", summary.Rows[0]["Year"] + ":" + Convert.ToDecimal(summary.Rows[0]["Amount"]).ToString("0") + "|" + summary.Rows[1]["Year"] + ":" + Convert.ToDecimal(summary.Rows[1]["Amount"]).ToString("0"));
			Assert.Contains(Talteria.CRM.Invoicing.Services.InvoiceServices.GetAllMySendingInvoices(), delegate(Talteria.CRM.Invoicing.Entities.IInvoice i) { return i.Number == "B-" + code; });

			// an invoice as Money S3 exports it, without a date of payment, is not paid
			MoneyData data = (MoneyData)new XmlSerializer(typeof(MoneyData)).Deserialize(new StringReader("<MoneyData><SeznamFaktVyd><FaktVyd><Doklad>D-" + code + "</Doklad><SouhrnDPH /></FaktVyd></SeznamFaktVyd></MoneyData>"));
			Assert.False(new Talteria.CRM.Invoicing.Entities.Invoice(data.SeznamFaktVyd.FaktVyd[0], firm.ToString(), false).IsPaid);

			DataTable empty = Talteria.CRM.Invoicing.Services.InvoicingServices.GetEmptyInvoicing();
			Assert.Equal(0, empty.Rows.Count);
			Assert.True(empty.Columns.Contains("CXIdHq") && empty.Columns.Contains("IDFromAbra") && empty.Columns.Contains("Cycle"));
		}

		// Merging a CRM firm with an ABRA firm gives it the ABRA firm's number (the
		// merged list shows it, the firms left to merge no longer do) and unmerging takes it back;
		// a firm's requests (one-off and periodical apart), one of them with its items, the firm of
		// a request; the group's mail; the orders of a company's projects.
		[Fact]
		public void AbraFirmsMergeWithCrmFirmsAndTheRequestsGroupsAndOrdersAreRead()
		{
			int number = new Random().Next(100000, 999999);
			string name = "Merge " + number;
			Guid firm = Guid.NewGuid();
			Sql("INSERT INTO Contact (id_Contact, ContactType, Name, CreatedDate) VALUES (@p0, 0, @p1, NOW(3))", firm, name);
			Sql("INSERT INTO ABRA_Contact (ImportedID, Type, Kod, Name) VALUES (@p0, 0, @p1, @p2), (@p0 + 1, 0, @p3, @p2)", number, "K" + number, "ABRA " + name, "L" + number);

			TALTERIA.CRM.ABRA.Services.Invoicing.MergeTorlafenWithAbra(7, "K" + number, firm);
			Assert.Equal(number, Convert.ToInt32(Sql("SELECT ImportedId FROM Contact WHERE id_Contact = @p0", firm)));
			Assert.Equal("ABRA " + name, TALTERIA.CRM.ABRA.Services.Invoicing.GetAbraTorlafenMergedContactsV2(name).Rows[0]["AbraName"]);
			DataTable left = TALTERIA.CRM.ABRA.Services.Invoicing.GetAbraContactsForMerge(new int[] { 1, 2 });
			Assert.Equal(0, left.Select("Kod = 'K" + number + "'").Length);
			Assert.Single(left.Select("Kod = 'L" + number + "'"));
			Assert.Empty(TALTERIA.CRM.ABRA.Services.Invoicing.GetAbraContactsForMerge(new int[] { number + 1 }).Select("Kod = 'L" + number + "'"));
			TALTERIA.CRM.ABRA.Services.Invoicing.UnMergeTorlafenWithAbra(7, "K" + number);
			Assert.Equal(DBNull.Value, Sql("SELECT ImportedId FROM Contact WHERE id_Contact = @p0", firm) ?? DBNull.Value);

			int request = Convert.ToInt32(Sql("INSERT INTO INV_Invoicing (CXIdHq, CXUserId, Active, Text, TotalPrice, Currency) VALUES (@p0, 1, 0, 'Audit', '1 250.5', 'CZK'); SELECT LAST_INSERT_ID()", firm));
			Sql("INSERT INTO INV_Invoicing (CXIdHq, CXUserId, Active, Text, Cycle) VALUES (@p0, 1, 1, 'Hosting', 3)", firm);
			Sql("INSERT INTO INV_InvoicingItem (InvoiceID, ItemType, ItemText, ItemSummary, GroupID) VALUES (@p0, 2, 'Audit', '1250.5', 1)", request);
			DataTable oneOff = TALTERIA.CRM.ABRA.Services.Invoicing.GetInvoicingByFirm(firm, false);
			Assert.Equal("Audit|1250.5", oneOff.Rows[0]["Text"] + "|" + oneOff.Rows[0]["TotalPrice"].ToString().Replace(",", "."));
			DataTable periodical = TALTERIA.CRM.ABRA.Services.Invoicing.GetInvoicingByFirm(firm, true);
			Assert.Equal("1|Hosting", periodical.Rows.Count + "|" + periodical.Rows[0]["Text"]);
			DataSet single = TALTERIA.CRM.ABRA.Services.Invoicing.GetSingleInvoicingByFirm(firm, request);
			Assert.Equal("Audit|BSG", single.Tables[1].Rows[0]["ItemText"] + "|" + single.Tables[1].Rows[0]["ItemGroupName"]);
			Assert.Equal(firm, TALTERIA.CRM.ABRA.Services.Invoicing.GetContactIDFromInvocingID(request));
			Assert.Single(TALTERIA.CRM.ABRA.Services.Invoicing.GetAllInvoices().Select("Id = " + request));
			Assert.Equal("bsg@localhost", TALTERIA.CRM.ABRA.Services.InvoiceServices.GetGroupEmail(1).Rows[0]["Email"]);

			Sql("INSERT INTO dorledex0_sep_projekt (idTypprojektu, idObchodnik, nazev, aktivni, idFirma, zakazkaId, vytvoreno, zmeneno) VALUES (1200, 1, 'Web', 1, @p0, 11, NOW(), NOW()), (1200, 1, 'Starý web', 0, @p0, 12, NOW(), NOW())", firm);
			Assert.Equal(2, TALTERIA.CRM.ABRA.Services.InvoiceServices.GetOrdersForCompany(firm).Rows.Count);
			DataTable open = TALTERIA.CRM.ABRA.Services.InvoiceServices.GetOrdersForCompany(firm, false);
			Assert.Equal("1|11", open.Rows.Count + "|" + open.Rows[0]["OrderID"]);
		}
	}
}
