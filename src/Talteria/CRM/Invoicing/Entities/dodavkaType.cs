/*
 * XML shape for one Dodavka entry. It holds an Oznaceni string plus an expiry date, a quantity and
 * a price, and each of those three is written only when its paired Specified flag is true.
 */
using System;
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class dodavkaType {
        
        public string Oznaceni;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatExp;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatExpSpecified;
        
        public decimal PocetMJ;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PocetMJSpecified;
        
        public decimal Cena;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaSpecified;
    }
}
