/*
 * Mutable data contract that XmlSerializer reads and writes for one faktura document; its only
 * logic is the Dobropis wrapper. Header strings and dates sit at top level. Totals sit in
 * SouhrnDPH and Celkem, with a foreign-currency copy in Valuty. The three parties are firmaType
 * members, and SeznamPolozek and SeznamUhrad carry the lines and payments. Every value-typed field
 * except Celkem has an XmlIgnore Specified flag: set it true or the value is left out of the XML.
 * After reading, a false flag means the element was absent and the field holds its type default.
 */
using System;
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class fakturaType {
        
        public string Doklad;
        
        public string Rada;
        
        public decimal CisRada;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CisRadaSpecified;
        
        /// <summary>
        /// Typed as object, so its XML content follows whatever runtime type is assigned; the same
        /// applies to UcelZdPl and PlnenDPH below.
        /// </summary>
        public object UDoklad;
        
        public string Popis;
        
        /// <summary>
        /// DataType date makes the serializer write only the calendar day as xs:date, so any time
        /// of day is dropped on write and comes back as midnight on read. Every date field in this
        /// class behaves this way.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Vystaveno;
        
        /// <summary>
        /// Must be set true together with Vystaveno or the date never reaches the XML; after
        /// reading, it is true only if the element was present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VystavenoSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatUcPr;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatUcPrSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PlnenoDPH;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PlnenoDPHSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Splatno;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SplatnoSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Uhrazeno;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UhrazenoSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Doruceno;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DorucenoSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatSkPoh;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatSkPohSpecified;
        
        public string KonstSym;
        
        public string KodDPH;
        
        public object UcelZdPl;
        
        public object PlnenDPH;
        
        /// <summary>
        /// A bool with its own flag, so the XML can tell false apart from absent.
        /// </summary>
        public bool ZjednD;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZjednDSpecified;
        
        public string VarSymbol;
        
        public string SpecSymbol;
        
        public string PrijatDokl;
        
        public string ParSymbol;
        
        public string Zakazka;
        
        public string CObjednavk;
        
        public string Ucet;
        
        /// <summary>
        /// Written by the enum member's XML name and gated by DruhSpecified. A value that is not a
        /// defined member of fakturaTypeDruh makes serialization throw.
        /// </summary>
        public fakturaTypeDruh Druh;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DruhSpecified;
        
        /// <summary>
        /// This raw field is what actually goes to the XML, under the element name Dobropis, as the
        /// text 1 or 0 from BoolEnum's XmlEnum names. Code normally works through the Dobropis
        /// property instead.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Dobropis")]
        public BoolEnum DobropisValue;
        
        /// <summary>
        /// Still gates the Dobropis element. The Dobropis property never touches this flag, so it
        /// must be set separately for the value to be written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DobropisSpecified;
        
        public string ZpDopravy;
        
        public string Uhrada;
        
        public string PredKontac;
        
        public string Cinnost;
        
        public decimal SazbaDPH1;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPH1Specified;
        
        public decimal SazbaDPH2;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPH2Specified;
        
        public decimal Proplatit;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProplatitSpecified;
        
        public bool Vyuctovano;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VyuctovanoSpecified;
        
        public decimal Sleva;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SlevaSpecified;
        
        /// <summary>
        /// Totals in the document currency; when null, the whole element is omitted.
        /// </summary>
        public souhrnDPHType SouhrnDPH;
        
        /// <summary>
        /// Has no Specified flag, so it is always written, as 0 if never assigned.
        /// </summary>
        public decimal Celkem;
        
        /// <summary>
        /// Foreign-currency counterpart with its own Mena, SouhrnDPH and Celkem; when null, it is
        /// omitted.
        /// </summary>
        public fakturaTypeValuty Valuty;
        
        public string Typ;
        
        public string Vystavil;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PrikUhrady;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrikUhradySpecified;
        
        public decimal PriUhrZbyv;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PriUhrZbyvSpecified;
        
        public string Stredisko;
        
        public string TextPredFa;
        
        public string TextZaFa;
        
        public string TextPredDL;
        
        public string TextZaDL;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DateUpom1;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateUpom1Specified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DateUpom2;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateUpom2Specified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DateUpomL;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateUpomLSpecified;
        
        public decimal ValutyProp;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValutyPropSpecified;
        
        public decimal SumZaloha;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SumZalohaSpecified;
        
        public decimal SumZalohaC;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SumZalohaCSpecified;
        
        /// <summary>
        /// All three parties share firmaType, and any of them left null is simply not written.
        /// </summary>
        public firmaType DodOdb;
        
        public firmaType KonecPrij;
        
        public firmaType MojeFirma;
        
        /// <summary>
        /// Serialized as a SeznamPolozek wrapper with one Polozka element per entry. IsNullable
        /// false means null entries are skipped rather than written as nil.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Polozka", IsNullable=false)]
        public polFakturyType[] SeznamPolozek;
        
        /// <summary>
        /// Same wrapping for payments: each entry is an Uhrada element inside SeznamUhrad.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Uhrada", IsNullable=false)]
        public uhradaType[] SeznamUhrad;
        
        public string TypTransakce;
        
        public string DodaciPodm;
        
        public string DruhDopravy;
        
        /// <summary>
        /// Bool view over DobropisValue, marked XmlIgnore so the element is not written twice. It
        /// reads true only when DobropisValue equals BoolEnum.True.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Dobropis
        {
            get
            {
                return (this.DobropisValue == fakturaType.BoolEnum.True);
            }
            set
            {
                // Goes through int casts: true becomes BoolEnum.True (1) and false becomes
                // BoolEnum.False (0). For example, Dobropis = true stores True, which serializes
                // as the text 1.
                this.DobropisValue = ((fakturaType.BoolEnum)(value ? ((int)(fakturaType.BoolEnum.True)) : ((int)(fakturaType.BoolEnum.False))));
            }
        }
        
        /// <summary>
        /// The XmlEnum names are 1 and 0, so the XML holds digits, not True or False. False is 0,
        /// so a freshly created fakturaType reads Dobropis as false.
        /// </summary>
        public enum BoolEnum {
            
            [System.Xml.Serialization.XmlEnumAttribute("1")]
            True = 1,
            
            [System.Xml.Serialization.XmlEnumAttribute("0")]
            False = 0,
        }
    }
}
