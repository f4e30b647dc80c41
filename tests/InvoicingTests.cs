using System;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using Ixleria.Invoicing.Entities;
using Ixleria.Invoicing.Services;
using Talteria.CRM.Invoicing.Entities;
using Xunit;

namespace Tests
{
	// 020 Money S3 store (area 08 job 14) and a firm's Money S3 totals (job 12): an issued invoice as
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
	}
}
