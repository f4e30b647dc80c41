/*
 * Data contract for a stock document line. It holds card and sklad references, quantity, price,
 * rate and price type, string codes, account strings and three wrapped lists. Its Slozeni list
 * holds subPolSkDType entries whose Polozka is again a polSklDoklType, so the structure is
 * recursive and the serializer writes it as nested elements. Every value field except PorizCena is
 * gated by a Specified flag.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class polSklDoklType {
        
        public kmKartaType KmKarta;
        
        public skladType Sklad;
        
        /// <summary>
        /// A numeric value kept next to the Sklad object. Both can be set, and SkladID is written
        /// only when SkladIDSpecified is true.
        /// </summary>
        public decimal SkladID;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SkladIDSpecified;
        
        public string Nazev;
        
        public decimal PocetMJ;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PocetMJSpecified;
        
        public decimal Cena;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaSpecified;
        
        /// <summary>
        /// Unlike the decimal PorizCena on polFakturyTypeSklPolozka, this one is an object with no
        /// flag, so null omits it and its form follows the runtime type.
        /// </summary>
        public object PorizCena;
        
        public decimal DPH;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DPHSpecified;
        
        public decimal CenaTyp;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaTypSpecified;
        
        public string Cinnost;
        
        public string Zakazka;
        
        public string Stredisko;
        
        public string CenovaHlad;
        
        public object Poznamka;
        
        /// <summary>
        /// A bool with its own flag, so the XML can carry true, false or nothing.
        /// </summary>
        public bool Vratka;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VratkaSpecified;
        
        public string UcetMD;
        
        public string UcetD;
        
        /// <summary>
        /// The lists are wrapped: SeznamVC holds VyrobniCislo elements, Slozeni holds SubPolozka
        /// and SeznamDodavek holds Dodavka. Null entries are skipped.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("VyrobniCislo", IsNullable=false)]
        public vyrobniCisloType[] SeznamVC;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("SubPolozka", IsNullable=false)]
        public subPolSkDType[] Slozeni;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Dodavka", IsNullable=false)]
        public dodavkaType[] SeznamDodavek;
        
        public string KodStatuPuv;
        
        public string TypTransakce;
        
        public float Hmotnost;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HmotnostSpecified;
    }
}
