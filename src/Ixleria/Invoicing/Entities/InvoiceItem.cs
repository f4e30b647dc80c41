/*
 * Represents one invoice line, built from an imported line or from a database row. The two static
 * helpers convert a whole array or DataTable into an InvoiceItem array and return an empty array
 * for null input, so callers can loop without a null check. Invoice's import constructor uses
 * GetObjects.
 */
using System;
using System.Data;


namespace Ixleria.Invoicing.Entities
{
  public class InvoiceItem
  {
    public int Id;
    public int IdInvoice;
    public string Description;
    public decimal Amount;
    public decimal PriceForUnitWithoutVATRate;
    public decimal VATRate;
    public decimal Order;


    /// <summary>
    /// Id and IdInvoice stay 0 for imported lines, and Amount holds the quantity PocetMJ, not a
    /// money value.
    /// </summary>
    public InvoiceItem(Talteria.CRM.Invoicing.Entities.polFakturyType ft)
    {
      this.Description = ft.Popis;
      this.Amount = ft.PocetMJ;
      this.PriceForUnitWithoutVATRate = ft.Cena;
      this.VATRate = ft.SazbaDPH;
      this.Order = Convert.ToDecimal(ft.Poradi);
    }

    /// <summary>
    /// Every column is parsed from its text, so DBNull in any of them gives "" and makes the parse
    /// throw FormatException.
    /// </summary>
    public InvoiceItem(DataRow dr)
    {
      Id = Int32.Parse(dr["id_InvoiceItem"].ToString());
      IdInvoice = Int32.Parse(dr["id_Invoice"].ToString());
      Description = dr["Description"].ToString();
      Amount = Decimal.Parse(dr["Amount"].ToString());
      PriceForUnitWithoutVATRate = Decimal.Parse(dr["PriceForUnitWithoutVATRate"].ToString());
      VATRate = Decimal.Parse(dr["VATRate"].ToString());
      Order = Decimal.Parse(dr["Order"].ToString());
    }

    public static InvoiceItem[] GetObjectsFromDataTable(DataTable dt)
    {
      if (dt == null) return new InvoiceItem[0];
      InvoiceItem[] items = new InvoiceItem[dt.Rows.Count];
      // The output keeps the table's row order, one item per row.
      for (int i = 0; i < dt.Rows.Count; i++) items[i] = new InvoiceItem(dt.Rows[i]);
      return items;
    }

    public static InvoiceItem[] GetObjects(Talteria.CRM.Invoicing.Entities.polFakturyType[] ft)
    {
      if (ft == null) return new InvoiceItem[0];
      InvoiceItem[] items = new InvoiceItem[ft.Length];
      for (int i = 0; i < ft.Length; i++) items[i] = new InvoiceItem(ft[i]);
      return items;
    }
  }
}
