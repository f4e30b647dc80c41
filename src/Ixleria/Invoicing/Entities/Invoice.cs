/*
 * Holds one invoice, built either from an imported fakturaType document or from a database row.
 * The import constructor sums the specified VAT bases into Amount and the VAT amounts into DPH,
 * records payment as a nullable date, and converts the document's items at once. The row
 * constructor parses columns from their text and leaves Items unset, so the Items getter loads
 * them by Id through InvoiceItemServices on first read and caches them. IsPaid is derived from the
 * payment date only.
 */
using System;
using System.Data;
using System.Xml.Serialization;

using Ixleria.Torlafen.Contacts.Support;


namespace Ixleria.Invoicing.Entities
{
  public class Invoice : IInvoice
  {
    private string number;
    public string Number
    {
      get { return number; }
      set { number = value; }
    }

    private string popis;
    public string Popis
    {
      get { return popis; }
      set { popis = value; }
    }

    private decimal amount;
    private decimal dph;

    private DateTime datumVystaveni;
    public DateTime DatumVystaveni
    {
      get { return datumVystaveni; }
      set { datumVystaveni = value; }
    }

    private DateTime datumSplatnosti;
    public DateTime DatumSplatnosti
    {
      get { return datumSplatnosti; }
      set { datumSplatnosti = value; }
    }

    private NullableDateTime datumUhrady;
    public NullableDateTime DatumUhrady
    {
      get { return datumUhrady; }
      set { datumUhrady = value; }
    }

    /// <summary>
    /// Depends only on whether a payment date exists; ToBePaid plays no part.
    /// </summary>
    public bool IsPaid
    {
      get { return !DatumUhrady.IsNull; }
    }

    public decimal Amount
    {
      get { return amount; }
      set { amount = value; }
    }

    public decimal DPH
    {
      get { return dph; }
      set { dph = value; }
    }

    private decimal toBePaid;
    public decimal ToBePaid
    {
      get { return toBePaid; }
      set { toBePaid = value; }
    }

    int _id;
    public int Id
    {
      get { return _id; }
      set { _id = value; }
    }

    string _Centre;
    public string Centre
    {
      get { return _Centre; }
      set { _Centre = value; }
    }

    string _Order;
    public string Order
    {
      get { return _Order; }
      set { _Order = value; }
    }

    string _Activity;
    public string Activity
    {
      get { return _Activity; }
      set { _Activity = value; }
    }

    /// <summary>
    /// Set only by the import constructor from its incoming argument; invoices read from a row
    /// report false.
    /// </summary>
    bool _Prijata;
    public bool Prijata
    {
      get { return _Prijata; }
    }

    Guid _IdContact;
    public Guid IdContact
    {
      get { return _IdContact; }
      set { _IdContact = value; }
    }

    /// <summary>
    /// Null means not yet loaded: the getter queries by Id once and caches the result, including an
    /// empty array. Id must be set before the first read, and assigning null forces a new query.
    /// </summary>
    private InvoiceItem[] _Items = null;
    public InvoiceItem[] Items
    {
      get
      {
        if (_Items != null) return _Items;
        _Items = Ixleria.Invoicing.Services.InvoiceItemServices.GetItemsForInvoice(Id);
        return _Items;
      }
      set { _Items = value; }
    }

    /// <summary>
    /// Filled only when the source row has a ContactName column; otherwise it stays null.
    /// </summary>
    string _ContactName;
    public string ContactName
    {
      get { return _ContactName; }
    }

    /// <summary>
    /// Adds only the bases whose Specified flag is set; for example, Zaklad0 unspecified, Zaklad22
    /// = 1000 and Zaklad5 = 200 give 1200.
    /// </summary>
    decimal GetBaseAmount(Talteria.CRM.Invoicing.Entities.souhrnDPHType souhrn)
    {
      decimal retval = 0;
      if (souhrn.Zaklad0Specified) retval += souhrn.Zaklad0;
      if (souhrn.Zaklad22Specified) retval += souhrn.Zaklad22;
      if (souhrn.Zaklad5Specified) retval += souhrn.Zaklad5;
      return retval;
    }

    /// <summary>
    /// There is no tax amount for the zero rate; for example, DPH22 = 220 and DPH5 = 10 give 230.
    /// </summary>
    decimal GetRateAmount(Talteria.CRM.Invoicing.Entities.souhrnDPHType souhrn)
    {
      decimal retval = 0;
      if (souhrn.DPH22Specified) retval += souhrn.DPH22;
      if (souhrn.DPH5Specified) retval += souhrn.DPH5;
      return retval;
    }

    public Invoice(Talteria.CRM.Invoicing.Entities.fakturaType f, Guid idContact, bool incoming)
    {
      _Prijata = incoming;
      Popis = f.Popis;
      IdContact = idContact;
      Number = f.Doklad;
      DatumVystaveni = f.Vystaveno;
      DatumSplatnosti = f.Splatno;
      // An invoice with no payment date gets NullableDateTime.Null, so IsPaid is false.
      DatumUhrady = f.UhrazenoSpecified ? new NullableDateTime(f.Uhrazeno) : NullableDateTime.Null;
      Amount = GetBaseAmount(f.SouhrnDPH);
      DPH = GetRateAmount(f.SouhrnDPH);
      ToBePaid = f.Proplatit;
      Centre = f.Stredisko; Order = f.Zakazka; Activity = f.Cinnost;
      // A null item list yields an empty array, not null, so the Items getter never queries by the
      // Id, which is still 0 here.
      Items = InvoiceItem.GetObjects(f.SeznamPolozek);
    }

    internal Invoice(DataRow row)
    {
      Amount = Decimal.Parse(row["Amount"].ToString());
      // The due and issue dates go through NullableDateTime parsing of the column text and an
      // explicit conversion to DateTime; the payment date stays nullable.
      DatumSplatnosti = (DateTime)new NullableDateTime(row["DatumSplatnosti"].ToString());
      DatumUhrady = new NullableDateTime(row["DatumUhrady"].ToString());
      DatumVystaveni = (DateTime)new NullableDateTime(row["DatumVystaveni"].ToString());
      Popis = row["Description"].ToString();
      Id = Int32.Parse(row["id_Invoice"].ToString());
      Number = row["Number"].ToString();
      ToBePaid = Decimal.Parse(row["ToBePaid"].ToString());
      Centre = row["Centre"].ToString();
      Order = row["Order"].ToString();
      Activity = row["Activity"].ToString();
      // Only DPH tolerates DBNull, becoming 0; the other numeric columns are parsed from text, so
      // DBNull there gives "" and Decimal.Parse throws FormatException.
      if (row["DPH"] != DBNull.Value) DPH = Decimal.Parse(row["DPH"].ToString()); else DPH = 0;
      IdContact = new Guid(row["id_Contact"].ToString());
      // The column check lets rows from queries without a contact name still build an invoice.
      if (row.Table.Columns.Contains("ContactName")) _ContactName = row["ContactName"].ToString();
    }
  }

}
