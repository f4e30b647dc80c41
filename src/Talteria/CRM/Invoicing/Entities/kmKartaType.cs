/*
 * Data contract for a kmKarta record, referenced from komponentaType, polFakturyTypeSklPolozka and
 * polSklDoklType. It holds descriptive strings, enum settings, stock limits, accounting strings,
 * five slevaType tiers and a Slozeni list of komponentaType entries. Each of those entries can
 * hold another kmKartaType, so the serializer walks a nested tree of cards. Every value-typed
 * field has an XmlIgnore Specified flag that must be true for the value to be written. Strings and
 * nested objects are left out when null.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class kmKartaType {
        
        public string Popis;
        
        public string Zkrat;
        
        /// <summary>
        /// Typed as object, so its XML form follows the runtime value's type; Pozn1 to Pozn3 below
        /// behave the same way.
        /// </summary>
        public object Pozn;
        
        public string MJ;
        
        public string UzivCode;
        
        public string GUID;
        
        public string Katalog;
        
        public string BarCode;
        
        public string BCTyp;
        
        /// <summary>
        /// Enum fields are written by member XML name and only when their flag is set; a value
        /// outside the enum's defined members makes serialization throw.
        /// </summary>
        public kmKartaTypeTypZarDoby TypZarDoby;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypZarDobySpecified;
        
        public decimal ZarDoba;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZarDobaSpecified;
        
        public kmKartaTypeTypKarty TypKarty;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypKartySpecified;
        
        public bool EvDruhy;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EvDruhySpecified;
        
        public bool EvVyrCis;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EvVyrCisSpecified;
        
        public decimal DesMist;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DesMistSpecified;
        
        public string Obrazek;
        
        public string Obrazek2;
        
        public bool Zarovnat;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZarovnatSpecified;
        
        public bool Zarovnat2;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Zarovnat2Specified;
        
        /// <summary>
        /// Shares the kmKartaTypeDruh_zas enum with skladType and skupinaZasobType, which repeat
        /// this block of settings.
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
        
        /// <summary>
        /// Minimum, Maximum, Ev_Min and Ev_Max each have their own flag, so a limit can be written
        /// while its Ev switch is omitted, or the other way round.
        /// </summary>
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
        
        /// <summary>
        /// SDPH is a bool with its own flag, separate from the decimal SDPH_Nakup and SDPH_Prod
        /// above.
        /// </summary>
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
        /// Five fixed slevaType slots rather than an array, each written only when non-null. Inside
        /// each one, Limit and Sleva have no flags and are always written.
        /// </summary>
        public slevaType Sleva1;
        
        public slevaType Sleva2;
        
        public slevaType Sleva3;
        
        public slevaType Sleva4;
        
        public slevaType Sleva5;
        
        public string Ceny;
        
        public bool Nastav;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NastavSpecified;
        
        /// <summary>
        /// Three numbered Popis and Pozn pairs, each written independently when non-null.
        /// </summary>
        public string Popis1;
        
        public object Pozn1;
        
        public string Popis2;
        
        public object Pozn2;
        
        public string Popis3;
        
        public object Pozn3;
        
        public decimal Hmotnost;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HmotnostSpecified;
        
        public decimal Objem;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObjemSpecified;
        
        /// <summary>
        /// Each komponentaType is written as a Komponenta element inside Slozeni. Because a
        /// component carries its own KmKarta, this is where cards nest.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Komponenta", IsNullable=false)]
        public komponentaType[] Slozeni;
        
        public string KodKN;
        
        public string KodStatu;
    }
}
