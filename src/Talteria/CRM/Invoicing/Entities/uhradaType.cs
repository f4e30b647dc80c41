/*
 * One Uhrada in a faktura's SeznamUhrad. It holds two doklRefType references, amounts in two
 * currency blocks and a KurzRozd block. Prijem, Datum and Castka have no Specified flags, so they
 * are always written, and Datum goes out as a date only.
 */
using System;
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class uhradaType {
        
        public doklRefType DokladUhr;
        
        public doklRefType DokladHraz;
        
        public bool Prijem;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Datum;
        
        public decimal Castka;
        
        public uhradaTypeValutyHraz ValutyHraz;
        
        public uhradaTypeValutyUhr ValutyUhr;
        
        public uhradaTypeKurzRozd KurzRozd;
    }
}
