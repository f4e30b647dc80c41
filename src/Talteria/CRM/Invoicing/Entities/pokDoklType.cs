/*
 * XML data contract for a pokDokl document. It carries header dates and symbols, an Adresa
 * firmaType, totals in SouhrnDPH and Celkem with a Valuty copy, and one polymorphic Item holding
 * either normal or rozuct entries. Optional value fields follow the Specified pattern, while Vydej
 * and Celkem have no flag and are always written.
 */
using System;
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class pokDoklType {
        
        /// <summary>
        /// Has no Specified flag, so false is written explicitly rather than left out.
        /// </summary>
        public bool Vydej;
        
        public string Doklad;
        
        public string Popis;
        
        /// <summary>
        /// DataType date serializes only the calendar day; the same holds for DatVyst, DatPlat and
        /// DatPln.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatUcPr;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatUcPrSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatVyst;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatVystSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatPlat;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatPlatSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatPln;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatPlnSpecified;
        
        public string VarSym;
        
        public string ParSym;
        
        public firmaType Adresa;
        
        public string Pokl;
        
        public string PrKont;
        
        public string Cleneni;
        
        public string Stred;
        
        public string Zakazka;
        
        public string Cinnost;
        
        public decimal SSazba;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SSazbaSpecified;
        
        public decimal ZSazba;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZSazbaSpecified;
        
        public souhrnDPHType SouhrnDPH;
        
        public decimal Celkem;
        
        public pokDoklTypeValuty Valuty;
        
        /// <summary>
        /// Typed as object, so its XML form follows the runtime value's type.
        /// </summary>
        public object Pozn;
        
        public string DRada;
        
        public decimal DCislo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DCisloSpecified;
        
        public string Vyst;
        
        public string TypDokl;
        
        public bool ZjednD;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZjednDSpecified;
        
        /// <summary>
        /// Holds either a normPolozUDType[] or a rozuctPolozUDType[], and the serializer picks the
        /// element name SeznamNormPolozek or SeznamRozuctPolozek from the runtime array type. Any
        /// other type makes serialization throw, and null omits the element. Readers must
        /// type-check, for example with Item as normPolozUDType[].
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SeznamNormPolozek", typeof(normPolozUDType[]))]
        [System.Xml.Serialization.XmlElementAttribute("SeznamRozuctPolozek", typeof(rozuctPolozUDType[]))]
        public object Item;
    }
}
