/*
 * One entry of the SeznamNormPolozek array that pokDoklType.Item can hold. It has order,
 * description, price, Valuty, price type, rate, unit text and quantity, plus string codes and an
 * object Poznamka. Each decimal is written only when its Specified flag is true, so 0 and absent
 * stay distinct.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class normPolozUDType {
        
        public decimal Poradi;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PoradiSpecified;
        
        public string Popis;
        
        public decimal Cena;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaSpecified;
        
        /// <summary>
        /// The extra amount that normPolozIDType lacks; gated by ValutySpecified like the other
        /// decimals.
        /// </summary>
        public decimal Valuty;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValutySpecified;
        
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
        
        public object Poznamka;
    }
}
