/*
 * One Polozka in a faktura's SeznamPolozek. Item holds either the non-stock or the stock detail
 * object. The shared fields carry description, quantity, rate, price, price type, codes and
 * Valuty, with each optional value gated by its Specified flag.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class polFakturyType {
        
        /// <summary>
        /// The element name comes from the runtime type: polFakturyTypeNesklPolozka writes
        /// NesklPolozka and polFakturyTypeSklPolozka writes SklPolozka. Any other type fails at
        /// serialization, and on read the matching class is created.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("NesklPolozka", typeof(polFakturyTypeNesklPolozka))]
        [System.Xml.Serialization.XmlElementAttribute("SklPolozka", typeof(polFakturyTypeSklPolozka))]
        public object Item;
        
        public string Popis;
        
        public object Poznamka;
        
        public decimal PocetMJ;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PocetMJSpecified;
        
        public decimal SazbaDPH;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPHSpecified;
        
        public decimal Cena;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaSpecified;
        
        public decimal CenaTyp;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaTypSpecified;
        
        public string Cinnost;
        
        /// <summary>
        /// A string that still has a Specified flag, so even a non-null value is dropped unless
        /// PoradiSpecified is true.
        /// </summary>
        public string Poradi;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PoradiSpecified;
        
        public string KodDPH;
        
        public string Stredisko;
        
        public string Zakazka;
        
        public string PredKontac;
        
        public decimal Valuty;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValutySpecified;
    }
}
