using System;
using Ixleria.Torlafen.Contacts.Support;

namespace Talteria.CRM.Invoicing.Entities
{
    /// <summary>
    /// Faktura
    /// Rozhrani, ktere musi implementovat faktura v CRM aplikaci
    /// </summary>
    public interface IInvoice
    {
        /// <summary>
        /// Id faktury
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Cislo daneho typu
        /// </summary>
        string Number { get; set; }

        /// <summary>
        /// Cele cislo
        /// </summary>
        string FullNumber { get; set; }

        /// <summary>
        /// Popis faktury
        /// </summary>
        string Popis { get; set; }

        /// <summary>
        /// Datum vystaveni
        /// </summary>
        DateTime DatumVystaveni { get; set; }

        /// <summary>
        /// Datum splatnosti
        /// </summary>
        DateTime DatumSplatnosti { get; set; }

        /// <summary>
        /// Datum uhrady
        /// </summary>
        NullableDateTime DatumUhrady { get; set; }

        /// <summary>
        /// Zakladni
        /// </summary>
        Decimal Amount { get; set; }

        /// <summary>
        /// DPH
        /// </summary>
        Decimal DPH { get; set; }

        /// <summary>
        /// Celkem
        /// </summary>
        Decimal ToBePaid { get; set; }

        /// <summary>
        /// Byla uhrazena?
        /// </summary>
        bool IsPaid { get; }

        /// <summary>
        /// Stredisko
        /// </summary>
        string Centre { get; set; }

        /// <summary>
        /// Zakazka
        /// </summary>
        string Order { get; set; }

        /// <summary>
        /// Cinnost
        /// </summary>
        string Activity { get; set; }

        /// <summary>
        /// Byla prijata?
        /// </summary>
        bool Prijata { get; }

        /// <summary>
        /// Id kontaktu
        /// </summary>
        string IdContact { get; set; }

        /// <summary>
        /// Fakturovane polozky
        /// </summary>
        InvoiceItem[] Items { get; set; }

        /// <summary>
        /// Jmeno kontaktu
        /// </summary>
        string ContactName { get; }
    } // interface IInvoice

} // namespace Talteria.CRM.Invoicing.Entities
