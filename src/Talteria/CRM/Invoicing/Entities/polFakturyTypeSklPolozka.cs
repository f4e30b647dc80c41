/*
 * Stock detail for a faktura line, the SklPolozka choice of polFakturyType.Item. It links a
 * kmKartaType and a skladType and carries the same serial-number, Slozeni and Dodavka lists as
 * polSklDoklType.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class polFakturyTypeSklPolozka {
        
        public kmKartaType KmKarta;
        
        public skladType Sklad;
        
        public decimal PorizCena;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PorizCenaSpecified;
        
        public string CenovaHlad;
        
        public string UcetMD;
        
        public string UcetD;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("VyrobniCislo", IsNullable=false)]
        public vyrobniCisloType[] SeznamVC;
        
        /// <summary>
        /// Each SubPolozka wraps a full polSklDoklType, so a stock line can nest sub-lines to any
        /// depth.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("SubPolozka", IsNullable=false)]
        public subPolSkDType[] Slozeni;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Dodavka", IsNullable=false)]
        public dodavkaType[] SeznamDodavek;
        
        public string KodStatuPuv;
        
        public string TypTransakce;
        
        /// <summary>
        /// A float here, unlike the decimal Hmotnost on kmKartaType; written only when
        /// HmotnostSpecified is true.
        /// </summary>
        public float Hmotnost;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HmotnostSpecified;
    }
}
