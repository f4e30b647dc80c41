/*
 * One entry of the SeznamRozuctPolozek array that pokDoklType.Item can hold. It has two account
 * strings, an optional Castka, string codes, partner strings, an object Pozn, and optional TypCena
 * and SazbaDPH.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class rozuctPolozUDType {
        
        public string Popis;
        
        public string UcMD;
        
        public string UcD;
        
        public decimal Castka;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CastkaSpecified;
        
        public string Stred;
        
        public string Zakazka;
        
        public string Cinnost;
        
        public string ParSym;
        
        public string ParICO;
        
        public object Pozn;
        
        /// <summary>
        /// A bool here, unlike the decimal CenaTyp on the normPoloz types; its flag separates false
        /// from absent.
        /// </summary>
        public bool TypCena;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypCenaSpecified;
        
        public decimal SazbaDPH;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPHSpecified;
    }
}
