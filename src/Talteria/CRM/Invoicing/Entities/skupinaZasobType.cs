/*
 * Data contract for the skupina that komponentaType.Skupina references. It carries Zkratka, Nazev
 * and an object Poznamka, then the same settings block as kmKartaType and skladType. After that
 * come NastSklad, CisSkupVPL and IN_CisOdde, and it ends with the same three uctyPohybuType sets
 * and four strings as skladType. Every value field has a Specified flag that must be true before
 * it is written.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class skupinaZasobType {
        
        public string Zkratka;
        
        public string Nazev;
        
        /// <summary>
        /// Typed as object, so its XML form follows the runtime value's type.
        /// </summary>
        public object Poznamka;
        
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
        
        public slevaType Sleva1;
        
        public slevaType Sleva2;
        
        public slevaType Sleva3;
        
        public slevaType Sleva4;
        
        public slevaType Sleva5;
        
        public string Ceny;
        
        /// <summary>
        /// NastSklad and IN_CisOdde appear only on this type, not on kmKartaType or skladType.
        /// </summary>
        public bool NastSklad;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NastSkladSpecified;
        
        public string CisSkupVPL;
        
        /// <summary>
        /// A decimal gated by IN_CisOddeSpecified, so its default 0 never appears unless the flag
        /// is set.
        /// </summary>
        public decimal IN_CisOdde;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IN_CisOddeSpecified;
        
        public uctyPohybuType UcPohybM;
        
        public uctyPohybuType UcPohybZ;
        
        public uctyPohybuType UcPohybV;
        
        public string UcVyrobkVV;
        
        public string ProdejkVz;
        
        public string VDodLstVz;
        
        public string PDodLstVz;
    }
}
