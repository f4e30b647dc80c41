using System;
using System.Data;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.Support;
using Omega.Services;

namespace Omega.Entities
{
	/// <summary>
	/// A request to the accounting (Omega) to issue an invoice to a firm: one-off, or periodical
	/// (sent again every month while active). Names of its firm, person, type, currency and items
	/// are read when first asked for.
	/// </summary>
	public class Invoicing
	{
		/// <summary>
		/// Stays -1 until set or read from a row; InvoicingItems and DeleteAllItems use this value
		/// as the invoicing key even when it is still -1.
		/// </summary>
		private int id = -1;
		private Guid idFirm;
		private string description;
		private DateTime dateOfExposition;
		private DateTime dateOfTaxFilling;
		private int idInvoicingType;
		private NullableGuid idContactPerson = NullableGuid.Null;
		private string orderNumber;
		private int idCurrency;
		private int idApplicant;
		private string applicant;
		private bool periodical;
		private bool periodicalIsActive;
		private NullableDateTime dateOfPeriodicalBegin = NullableDateTime.Null;
		private IHeadQuarters firm;
		private IPerson contactPerson;
		private InvoicingItem[] invoicingItems;

		public Invoicing()
		{
		}

		public Invoicing(DataRow row)
		{
			id = (int)row["Id"];
			idFirm = (Guid)row["IdFirm"];
			description = row["Description"].ToString();
			dateOfExposition = (DateTime)row["DateOfExposition"];
			dateOfTaxFilling = (DateTime)row["DateOfTaxFilling"];
			idInvoicingType = (int)row["IdInvoicingType"];
			// A DBNull contact leaves NullableGuid.Null, and ContactPerson then stays null.
			if (row["IdContactPerson"] != DBNull.Value)
				idContactPerson = new NullableGuid((Guid)row["IdContactPerson"]);
			orderNumber = row["OrderNumber"].ToString();
			idCurrency = (int)row["IdCurrency"];
			idApplicant = (int)row["IdApplicant"];
			applicant = row["Applicant"].ToString();
			periodical = (bool)row["Periodical"];
			periodicalIsActive = (bool)row["PeriodicalIsActive"];
			if (row["DateOfPeriodicalBegin"] != DBNull.Value)
				dateOfPeriodicalBegin = new NullableDateTime((DateTime)row["DateOfPeriodicalBegin"]);
		}

		public int Id { get { return id; } set { id = value; } }
		/// <summary>
		/// Drops the cached firm so that Firm reads the headquarters of the new id.
		/// </summary>
		public Guid IdFirm { get { return idFirm; } set { idFirm = value; firm = null; } }
		public string Description { get { return description; } set { description = value; } }
		public DateTime DateOfExposition { get { return dateOfExposition; } set { dateOfExposition = value; } }
		public DateTime DateOfTaxFilling { get { return dateOfTaxFilling; } set { dateOfTaxFilling = value; } }
		public int IdInvoicingType { get { return idInvoicingType; } set { idInvoicingType = value; } }
		/// <summary>
		/// Drops the cached person so that ContactPerson reads the new id, or gives null if the new
		/// value is null.
		/// </summary>
		public NullableGuid IdContactPerson { get { return idContactPerson; } set { idContactPerson = value; contactPerson = null; } }
		public string OrderNumber { get { return orderNumber; } set { orderNumber = value; } }
		public int IdCurrency { get { return idCurrency; } set { idCurrency = value; } }
		public int IdApplicant { get { return idApplicant; } set { idApplicant = value; } }
		/// <summary>
		/// Name of the user who asked for the invoice (as read with the invoicing).
		/// </summary>
		public string Applicant { get { return applicant; } }
		public bool Periodical { get { return periodical; } set { periodical = value; } }
		public bool PeriodicalIsActive { get { return periodicalIsActive; } set { periodicalIsActive = value; } }
		public NullableDateTime DateOfPeriodicalBegin { get { return dateOfPeriodicalBegin; } set { dateOfPeriodicalBegin = value; } }

		public IHeadQuarters Firm
		{
			get
			{
				if (firm == null)
					firm = Ixleria.Torlafen.Contacts.Services.Contacts.GetHeadquartersById(idFirm);
				return firm;
			}
		}

		/// <summary>
		/// The contact person, null when none is chosen.
		/// </summary>
		public IPerson ContactPerson
		{
			get
			{
				// A person is only looked up once it has been read successfully; a null result is
				// asked for again on every access.
				if (contactPerson == null && !idContactPerson.IsNull)
					contactPerson = Ixleria.Torlafen.Contacts.Services.Contacts.GetPersonById(idContactPerson.ToGuid());
				return contactPerson;
			}
		}

		public InvoicingType InvoicingType
		{
			// Reads the whole type list again on every access; nothing is cached here.
			get { return (InvoicingType)ListItem.Find(InvoicingTypeServices.GetAllInvoicingType(), idInvoicingType); }
		}

		public Currency Currency
		{
			get { return (Currency)ListItem.Find(CurrencyServices.GetAllCurrency(), idCurrency); }
		}

		/// <summary>
		/// The items as stored, read once.
		/// </summary>
		public InvoicingItem[] InvoicingItems
		{
			get
			{
				if (invoicingItems == null)
					invoicingItems = InvoicingItemServices.GetInvoicingItems(id);
				return invoicingItems;
			}
		}

		/// <summary>
		/// Sum of the items' prices.
		/// </summary>
		public decimal Price
		{
			get
			{
				decimal price = 0;
				// Each item's Price already includes its tax, so this is the taxed total. No items
				// give 0. The first access reads the items from the database.
				foreach (InvoicingItem item in InvoicingItems)
					price += item.Price;
				return price;
			}
		}

		public void DeleteAllItems()
		{
			InvoicingItemServices.DeleteAllInvoicingItems(id);
			// Clears the cache so the next InvoicingItems read goes back to the database instead
			// of returning the deleted items.
			invoicingItems = null;
		}
	}
}
