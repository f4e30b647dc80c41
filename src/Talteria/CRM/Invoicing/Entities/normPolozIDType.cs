/*
 * Flat line-item shape. Poradi, price, price type, rate and quantity are optional decimals, each
 * written only when its Specified flag is true. The rest are string codes and an object Poznamka.
 * It matches normPolozUDType except that it has no Valuty amount.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class normPolozIDType {
        
        public decimal Poradi;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PoradiSpecified;
        
        public string Popis;
        
        public string Zkratka;
        
        public decimal Cena;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaSpecified;
        
        /// <summary>
        /// A decimal next to Cena with its own flag; the two are written independently of each
        /// other.
        /// </summary>
        public decimal CenaTyp;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaTypSpecified;
        
        public decimal SazbaDPH;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPHSpecified;
        
        public string TextMJ;
        
        public decimal PocetMJ;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PocetMJSpecified;
        
        public string PrKont;
        
        public string Cleneni;
        
        public string Stred;
        
        public string Zakazka;
        
        public string Cinnost;
        
        /// <summary>
        /// Typed as object, so its XML form follows the runtime type assigned.
        /// </summary>
        public object Poznamka;
    }
}
