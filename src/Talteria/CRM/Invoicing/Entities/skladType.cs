/*
 * Data contract for a sklad record, referenced from komponentaType, polSklDoklType and
 * polFakturyTypeSklPolozka. Besides its own name, code, GUID and flags, it repeats the settings
 * block from kmKartaType and skupinaZasobType, Druh_zas through Ceny, with the same enums and
 * slevaType. It then adds three uctyPohybuType sets and four trailing strings. Value fields follow
 * the Specified pattern, and strings and nested objects are omitted when null.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class skladType {
        
        public string Nazev;
        
        public string KodSkladu;
        
        public string GUID;
        
        /// <summary>
        /// Minus and Neupoz are bools with flags, so each can be true, false or absent in the XML.
        /// </summary>
        public bool Minus;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinusSpecified;
        
        public bool Neupoz;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NeupozSpecified;
        
        public string Vyber_cen;
        
        public string Vyber_dod;
        
        public string Zpusob;
        
        public bool ProdCenyD;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProdCenyDSpecified;
        
        public string Prepocet;
        
        /// <summary>
        /// Uses the enum type declared for kmKartaType, so one enum serves the card, the sklad and
        /// the skupina.
        /// </summary>
        public kmKartaTypeDruh_zas Druh_zas;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Druh_zasSpecified;
        
        public string Cinnosti;
        
        public decimal SDPH_Nakup;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SDPH_NakupSpecified;
        
        public decimal SDPH_Prod;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SDPH_ProdSpecified;
        
        public bool Ev_Min;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Ev_MinSpecified;
        
        public bool Ev_Max;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Ev_MaxSpecified;
        
        public decimal Minimum;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MinimumSpecified;
        
        public decimal Maximum;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaximumSpecified;
        
        public string UcPrJNakup;
        
        public string UcPrJProde;
        
        public string UcPrPNakup;
        
        public string UcPrPProde;
        
        public string UcetMat;
        
        public string UcetZbozi;
        
        public string UcetVyroba;
        
        public bool SDPH;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SDPHSpecified;
        
        public string Zaok;
        
        public kmKartaTypeZpusobZao ZpusobZao;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZpusobZaoSpecified;
        
        public string VychA;
        
        public string ZpusobZmA;
        
        public string VychB;
        
        public string ZpusobZmB;
        
        /// <summary>
        /// Fixed slots, each written only when non-null. Their Limit and Sleva have no flags and
        /// are always written, as 0 when unset.
        /// </summary>
        public slevaType Sleva1;
        
        public slevaType Sleva2;
        
        public slevaType Sleva3;
        
        public slevaType Sleva4;
        
        public slevaType Sleva5;
        
        public string Ceny;
        
        /// <summary>
        /// Three independent sets of eight account strings, each omitted entirely when null.
        /// </summary>
        public uctyPohybuType UcPohybM;
        
        public uctyPohybuType UcPohybZ;
        
        public uctyPohybuType UcPohybV;
        
        public string UcVyrobkVV;
        
        public string ProdejkVz;
        
        public string VDodLstVz;
        
        public string PDodLstVz;
    }
}
