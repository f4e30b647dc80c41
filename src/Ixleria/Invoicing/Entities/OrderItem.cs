using System;
using System.Data;
using Ixleria.Torlafen.Contacts.Support;
using Talteria.CRM.Invoicing.Entities;

namespace Ixleria.Invoicing.Entities
{
	/// <summary>
	/// One line of an order; Order is its position.
	/// </summary>
	public class OrderItem
	{
		public int Order;
		public string Description;
		public string ProductNumber;
		public decimal PriceForUnitWithoutVATRate;
		public decimal VATRate;
		public decimal Amount;
		public string UnitOfAmount;
		public string TypeOfWarrant;
		public NullableDecimal Warrant = NullableDecimal.Null;
		public bool StoreItem;

		/// <summary>
		/// Order and the numeric and boolean columns must not be DBNull, or the Convert calls
		/// throw.
		/// </summary>
		public OrderItem(DataRow row)
		{
			Order = Convert.ToInt32(row["Order"]);
			Description = row["Description"].ToString();
			ProductNumber = row["ProductNumber"].ToString();
			PriceForUnitWithoutVATRate = Convert.ToDecimal(row["PriceForUnitWithoutVATRate"]);
			VATRate = Convert.ToDecimal(row["VATRate"]);
			Amount = Convert.ToDecimal(row["Amount"]);
			UnitOfAmount = row["UnitOfAmount"].ToString();
			TypeOfWarrant = row["TypeOfWarrant"].ToString();
			Warrant = new NullableDecimal(row["Warrant"].ToString());
			StoreItem = Convert.ToBoolean(row["StoreItem"]);
		}

		/// <summary>
		/// The line as a Money S3 order item: a stock card when it is a store item, else a non-stock item.
		/// </summary>
		public polObjednType GetMoneyObject()
		{
			polObjednType p = new polObjednType();
			p.Popis = Description;
			p.PocetMJ = Amount;
			// Quantity, price and VAT rate are always written, zero included.
			p.PocetMJSpecified = true;
			p.Cena = PriceForUnitWithoutVATRate;
			p.CenaSpecified = true;
			p.SazbaDPH = VATRate;
			p.SazbaDPHSpecified = true;
			// Item holds one of two types. ItemElementName must name the type actually stored in
			// Item, or serialization fails.
			if (StoreItem)
			{
				kmKartaType card = new kmKartaType();
				card.Katalog = ProductNumber;
				card.MJ = UnitOfAmount;
				p.Item = card;
				p.ItemElementName = ItemChoiceType.KmKarta;
				// A stock card carries no warranty, so TypeOfWarrant and Warrant are not used for
				// store items.
				return p;
			}
			polObjednTypeNesklPolozka item = new polObjednTypeNesklPolozka();
			item.Katalog = ProductNumber;
			item.MJ = UnitOfAmount;
			item.TypZarDoby = TypeOfWarrant;
			item.ZarDobaSpecified = !Warrant.IsNull;
			if (item.ZarDobaSpecified) item.ZarDoba = Warrant.ToDecimal();
			p.Item = item;
			p.ItemElementName = ItemChoiceType.NesklPolozka;
			return p;
		}
	}
}
