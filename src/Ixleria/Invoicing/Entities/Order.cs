using System;
using System.Data;
using Ixleria.Torlafen.Contacts.Support;
using Talteria.CRM.Invoicing.Entities;
using Dorledex.MoneyS3.Services;

namespace Ixleria.Invoicing.Entities
{
	/// <summary>
	/// An order (incoming or sent) exchanged with Money S3.
	/// </summary>
	public class Order
	{
		public int Id;
		public Guid IdContact;
		public string Number;
		public string Description;
		public string IncomingInvoiceNumber;
		public NullableDateTime AccomplishmentPromissed = NullableDateTime.Null;
		public NullableDateTime AccomplishedOn = NullableDateTime.Null;
		public NullableDateTime CreatedDateInMoney = NullableDateTime.Null;
		public decimal Price;
		public bool IsIncoming;
		public NullableDecimal IdOffer = NullableDecimal.Null;

		/// <summary>
		/// Id, IdContact, Price and IsIncoming must not be DBNull: the int cast, the Guid parse and
		/// the Convert calls throw on it.
		/// </summary>
		public Order(DataRow row)
		{
			Id = (int)row["id_Order"];
			IdContact = new Guid(row["id_Contact"].ToString());
			Number = row["Number"].ToString();
			Description = row["Description"].ToString();
			IncomingInvoiceNumber = row["IncomingInvoiceNumber"].ToString();
			AccomplishmentPromissed = new NullableDateTime(row["AccomplishmentPromissed"].ToString());
			AccomplishedOn = new NullableDateTime(row["AccomplishedOn"].ToString());
			CreatedDateInMoney = new NullableDateTime(row["CreatedDateInMoney"].ToString());
			Price = Convert.ToDecimal(row["Price"]);
			IsIncoming = Convert.ToBoolean(row["IsIncoming"]);
			IdOffer = new NullableDecimal(row["IdOffer"].ToString());
		}

		/// <summary>
		/// The order as a Money S3 document: partner by its partner code, dates, total and items.
		/// </summary>
		public objednavkaType GetMoneyObject()
		{
			objednavkaType o = new objednavkaType();
			o.Doklad = Number;
			o.Popis = Description;
			o.PrimDoklad = IncomingInvoiceNumber;
			// Each Specified flag tells the XML serializer whether to write the optional element,
			// so a null date is left out instead of being written as a default date.
			o.VystavenoSpecified = !CreatedDateInMoney.IsNull;
			if (o.VystavenoSpecified) o.Vystaveno = CreatedDateInMoney.GetDateTime;
			o.Vyridit_doSpecified = !AccomplishmentPromissed.IsNull;
			if (o.Vyridit_doSpecified) o.Vyridit_do = AccomplishmentPromissed.GetDateTime;
			o.VyrizenoSpecified = !AccomplishedOn.IsNull;
			if (o.VyrizenoSpecified) o.Vyrizeno = AccomplishedOn.GetDateTime;
			o.Celkem = Price;
			o.DodOdb = new firmaType();
			// The partner is found by its code, looked up from the contact.
			o.DodOdb.KodPartn = MoneyS3Services.GetKodPartnByContactId(IdContact, MoneyS3Services.UFRelatedField);
			// Items are read from the store on every call. An order without items gives an empty
			// Polozka array, not null.
			DataTable items = Ixleria.Invoicing.DataLayer.OrderItemDataServices.GetItemsForOrder(Id);
			o.Polozka = new polObjednType[items.Rows.Count];
			for (int i = 0; i < items.Rows.Count; i++)
				o.Polozka[i] = new OrderItem(items.Rows[i]).GetMoneyObject();
			return o;
		}
	}
}
