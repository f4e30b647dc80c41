/*
 * Invoice entity that holds an invoice header and is built either from an imported fakturaType
 * record or from a database DataRow. The import constructor sums the VAT bases and the VAT amounts
 * from the record's VAT summary into Amount and DPH. It treats the payment date as present only
 * when the record flags it as specified. The row constructor reads named columns instead. IsPaid
 * is derived from DatumUhrady, and Items is loaded lazily through InvoiceItemServices when it has
 * not been set.
 */
using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Talteria.CRM.Invoicing.Entities
{
    public class Invoice:IInvoice
    {
        private string number;
        private string fullNumber;
        private string popis;
        private decimal amount;
        private decimal dph;
        private DateTime datumVystaveni;
        private DateTime datumSplatnosti;
        /// <summary>
        /// Holds NullableDateTime.Null for an unpaid invoice, and IsPaid reads that state.
        /// </summary>
        private NullableDateTime datumUhrady;
        private decimal toBePaid;
        

        /// <summary>
        /// Kratkodeba znaki
        /// </summary>
        public string Number
        {
            get
            {
                return number;
            }
            set
            {
                number = value;
            }
        }
        /// <summary>
        /// Cislo faktury
        /// </summary>
        public string FullNumber
        {
            get
            {
                return fullNumber;
            }
            set
            {
                fullNumber = value;
            }
        }
        /// <summary>
        /// Popis faktury
        /// </summary>
        public string Popis
        {
            get
            {
                return popis;
            }
            set
            {
                popis = value;
            }
        }
        /// <summary>
        /// Datum vystaveni
        /// </summary>
        public DateTime DatumVystaveni
        {
            get
            {
                return datumVystaveni;
            }
            set
            {
                datumVystaveni = value;
            }
        }
        /// <summary>
        /// Datum splatnosti
        /// </summary>
        public DateTime DatumSplatnosti
        {
            get
            {
                return datumSplatnosti;
            }
            set
            {
                datumSplatnosti = value;
            }
        }
        /// <summary>
        /// Datum uhrady
        /// </summary>
        public NullableDateTime DatumUhrady
        {
            get
            {
                return datumUhrady;
            }
            set
            {
                datumUhrady = value;
            }
        }

        /// <summary>
        /// True if the invoice has already been paid
        /// </summary>
        public bool IsPaid
        {
            // No separate paid flag is stored, so clearing or setting DatumUhrady changes this
            // result directly.
            get { return !this.DatumUhrady.IsNull; }
        }
        /// <summary>
        /// Suma bez DPH
        /// </summary>
        public decimal Amount
        {
            get
            {
                return amount;
            }
            set
            {
                amount = value;
            }
        }
        /// <summary>
        /// DPH
        /// </summary>
        public decimal DPH
        {
            get
            {
                return dph;
            }
            set
            {
                dph = value;
            }
        }
        /// <summary>
        /// Celkova cantka u faktury
        /// </summary>
        public decimal ToBePaid
        {
            get
            {
                return toBePaid;
            }
            set
            {
                toBePaid = value;
            }
        }

        /// <summary>
        /// Adds only the bases whose Specified flag is set, so unflagged bases count as nothing.
        /// For example, Zaklad0 100 and Zaklad22 200 both specified with Zaklad5 unspecified gives
        /// 300. If no base is flagged, the result is 0.
        /// </summary>
        private decimal GetBaseAmount(souhrnDPHType souhrn)
        {
            decimal retVal = 0;
            if (souhrn.Zaklad0Specified) retVal += souhrn.Zaklad0;
            if (souhrn.Zaklad22Specified) retVal += souhrn.Zaklad22;
            if (souhrn.Zaklad5Specified) retVal += souhrn.Zaklad5;
            return retVal;
        }

        /// <summary>
        /// Sums the specified VAT amounts the same way. For example, DPH22 44 and DPH5 5 both
        /// specified gives 49.
        /// </summary>
        private decimal GetRateAmount(souhrnDPHType souhrn)
        {
            decimal retVal = 0;
            if (souhrn.DPH22Specified) retVal += souhrn.DPH22;
            if (souhrn.DPH5Specified) retVal += souhrn.DPH5;
            return retVal;
        }

        private string _id;
        /// <summary>
        /// DB primary key
        /// </summary>
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private string _Centre;
        /// <summary>
        /// secondary key - id_Stredisko
        /// </summary>
        public string Centre
        {
            get { return _Centre; }
            set { _Centre = value; }
        }
        private string _Order;
        /// <summary>
        /// secondary key - id_Zakazka
        /// </summary>
        public string Order
        {
            get { return _Order; }
            set { _Order = value; }
        }
        private string _Activity;
        /// <summary>
        /// secondary key - id_Cinnost
        /// </summary>
        public string Activity
        {
            get { return _Activity; }
            set { _Activity = value; }
        }
        /// <summary>
        /// Has no setter and is assigned only in the import constructor. The row constructor leaves
        /// it at the default false.
        /// </summary>
        private bool _Prijata;
        /// <summary>
        /// if false this is an outgoing invoice
        /// </summary>
        public bool Prijata
        {
            get { return _Prijata; }
        }

        private string _IdContact;
        /// <summary>
        /// DB primary key od Contactu - IdKontakt
        /// </summary>
        public string IdContact
        {
            get { return _IdContact; }
            set { _IdContact = value; }
        }
        private InvoiceItem[] _Items = null;
        /// <summary>
        /// Items on the invoice
        /// </summary>
        public InvoiceItem[] Items
        {
            get
            {
                // Returns the cached array when one exists. Otherwise it fetches the items by Id.
                // Assigning null through the setter makes the next read fetch again, and so does a
                // fetch that itself returns null.
                if (_Items != null) return _Items;
                _Items = Services.InvoiceItemServices.GetItemsForInvoice(Id);
                return _Items;
            }
            set { _Items = value; }
        }
        /// <summary>
        /// Filled only by the row constructor, and only when the row's table has a ContactName
        /// column. In every other case it stays null.
        /// </summary>
        private string _ContactName;
        /// <summary>
        /// the name of the contact on the invoice
        /// </summary>
        public string ContactName
        {
            get { return _ContactName; }
        }
 
        /// <summary>
        /// Creates a new invoice
        /// </summary>
        /// <param name="f">Invoice</param>
        /// <param name="idContact">Contact ID</param>
        /// <param name="incoming">True for an incoming invoice</param>
        public Invoice(fakturaType f, string idContact, bool incoming)
        {
            // The backing field is written directly because Prijata exposes no setter.
            _Prijata=incoming;
            Popis=f.Popis;
            IdContact=idContact;
            Number=f.Doklad;
            DatumVystaveni=f.Vystaveno;
            DatumSplatnosti=f.Splatno;
            // When Uhrazeno is not flagged as specified, DatumUhrady becomes NullableDateTime.Null
            // and IsPaid reports false.
            DatumUhrady=f.UhrazenoSpecified ? new NullableDateTime(f.Uhrazeno) : NullableDateTime.Null;
            // Amount is the VAT base total and DPH is the VAT total. ToBePaid is copied from
            // Proplatit as given, not computed from those two.
            Amount=GetBaseAmount(f.SouhrnDPH);
            DPH=GetRateAmount(f.SouhrnDPH);
            ToBePaid=f.Proplatit;
            Centre=f.Stredisko;
            Order=f.Zakazka;
            Activity=f.Cinnost;
            // Assigning Items here fills the cache, so a later read of Items does not query by Id.
            // Id is not set by this constructor.
            Items = InvoiceItem.GetObjects(f.SeznamPolozek);
        }

        /// <summary>
        /// Unlike the import constructor, this one sets Id and FullNumber, and it can set
        /// ContactName.
        /// </summary>
        internal Invoice(System.Data.DataRow row)
        {
             // The column value is converted to text and parsed. A DBNull here becomes an empty
             // string, and decimal.Parse throws on it. The same applies to ToBePaid.
             Amount = decimal.Parse(row["Amount"].ToString());
             DatumSplatnosti = (DateTime)new NullableDateTime(row["DatumSplatnosti"].ToString());
             // Kept as a NullableDateTime so an unpaid invoice can be read back. The two
             // neighbouring dates are cast to DateTime instead.
             DatumUhrady = new NullableDateTime(row["DatumUhrady"].ToString());
             DatumVystaveni = (DateTime)new NullableDateTime(row["DatumVystaveni"].ToString());
             Popis = row["Description"].ToString();
             Id = row["id_Invoice"].ToString();
             Number = row["Number"].ToString();
             FullNumber = row["FullNumber"].ToString();
             ToBePaid = decimal.Parse(row["ToBePaid"].ToString());
             Centre = row["Centre"].ToString();
             Order = row["Order"].ToString();
             Activity = row["Activity"].ToString();
             // A DBNull in DPH is accepted and stored as 0, unlike Amount and ToBePaid.
             if (row["DPH"] != DBNull.Value) DPH = decimal.Parse(row["DPH"].ToString());
             else DPH=0;
             IdContact = row["id_Contact"].ToString();
             if (row.Table.Columns.Contains("ContactName")) _ContactName = row["ContactName"].ToString();
        }       
    }
}
