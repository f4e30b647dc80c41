/*
 * Holds one invoice line item and builds it either from a polFakturyType or from a database row;
 * two static helpers turn a whole array or DataTable into an InvoiceItem array, returning an empty
 * array for null input.
 */
using System.Data;

namespace Talteria.CRM.Invoicing.Entities {
    public class InvoiceItem {
        public int Id;
        public string IdInvoice;
        public string Description;
        public decimal Amount;
        public decimal PriceForUnitWithoutVATRate;
        public decimal VATRate;
        public string Order;

        /// <summary>
        /// Id and IdInvoice are not set here and keep 0 and null.
        /// </summary>
        public InvoiceItem(polFakturyType ft) {
            Description = ft.Popis;
            Amount = ft.PocetMJ;
            PriceForUnitWithoutVATRate = ft.Cena;
            VATRate = ft.SazbaDPH;
            Order = ft.Poradi;
        }

        /// <summary>
        /// Every value goes through ToString and is then parsed, so a DBNull column becomes an
        /// empty string and int.Parse or decimal.Parse throws a FormatException.
        /// </summary>
        public InvoiceItem(DataRow dr) {
            Id = int.Parse(dr["id_InvoiceItem"].ToString());
            IdInvoice = dr["id_Invoice"].ToString();
            Description = dr["Description"].ToString();
            Amount = decimal.Parse(dr["Amount"].ToString());
            PriceForUnitWithoutVATRate = decimal.Parse(dr["PriceForUnitWithoutVATRate"].ToString());
            VATRate = decimal.Parse(dr["VATRate"].ToString());
            Order = dr["Order"].ToString();
        }

        public static InvoiceItem[] GetObjectsFromDataTable(DataTable dt) {
            if (dt == null)
                return new InvoiceItem[0];
            InvoiceItem[] res = new InvoiceItem[dt.Rows.Count];
            for (int i = 0; i < dt.Rows.Count; i++)
                res[i] = new InvoiceItem(dt.Rows[i]);
            return res;
        }

        public static InvoiceItem[] GetObjects(polFakturyType[] ft) {
            if (ft == null)
                return new InvoiceItem[0];
            InvoiceItem[] res = new InvoiceItem[ft.Length];
            for (int i = 0; i < ft.Length; i++)
                res[i] = new InvoiceItem(ft[i]);
            return res;
        }
    }
}
