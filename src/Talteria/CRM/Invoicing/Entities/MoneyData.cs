/*
 * Describes an XML document for XmlSerializer: MoneyData is the root element, each of its Seznam
 * fields is an optional child list based on seznamType, and the other classes are nested record
 * types such as firmaType, adresaType and osobaType. Fields map to child elements of the same name
 * unless marked as attributes. Optional value-type members come paired with an XmlIgnore bool
 * named after them plus Specified. The serializer checks that flag before writing the member and
 * sets it when it reads one. Reference members are simply left out when null.
 */
using System;
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    /// <summary>
    /// The empty Namespace puts the MoneyData root element in no XML namespace.
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute( Namespace = "", IsNullable = false)]
    public class MoneyData
    {
        /// <summary>
        /// Each Seznam field is written only when non-null, so a document carries just the lists
        /// that were filled.
        /// </summary>
        public MoneyDataSeznamCenHladin SeznamCenHladin;

        public MoneyDataSeznamFirem SeznamFirem;

        public MoneyDataSeznamKmKarta SeznamKmKarta;

        public MoneyDataSeznamSkladu SeznamSkladu;

        public MoneyDataSeznamZasoba SeznamZasoba;

        public MoneyDataSeznamZakazka SeznamZakazka;

        public MoneyDataSeznamFaktPrij SeznamFaktPrij;

        public MoneyDataSeznamFaktVyd SeznamFaktVyd;

        public MoneyDataSeznamObjPrij SeznamObjPrij;

        public MoneyDataSeznamObjVyd SeznamObjVyd;

        public MoneyDataSeznamNabPrij SeznamNabPrij;

        public MoneyDataSeznamNabVyd SeznamNabVyd;

        public MoneyDataSeznamPoptPrij SeznamPoptPrij;

        public MoneyDataSeznamPoptVyd SeznamPoptVyd;

        public MoneyDataSeznamPokDokl SeznamPokDokl;

        public MoneyDataSeznamBanDokl SeznamBanDokl;

        public MoneyDataSeznamIntDokl SeznamIntDokl;

        public MoneyDataSeznamPrijemka SeznamPrijemka;

        public MoneyDataSeznamVydejka SeznamVydejka;

        public MoneyDataSeznamDLPrij SeznamDLPrij;

        public MoneyDataSeznamDLVyd SeznamDLVyd;

        public MoneyDataSeznamProdejka SeznamProdejka;

        public MoneyDataSeznamPrevodka SeznamPrevodka;

        public MoneyDataSeznamVyrobka SeznamVyrobka;

        public MoneyDataSeznamCinnosti SeznamCinnosti;

        public MoneyDataSeznamClenDPH SeznamClenDPH;

        public MoneyDataSeznamPredkontaci SeznamPredkontaci;

        public MoneyDataSeznamUcOsnov SeznamUcOsnov;

        public MoneyDataSeznamStredisek SeznamStredisek;

        public MoneyDataSeznamKurzListku SeznamKurzListku;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal messageID;

        /// <summary>
        /// messageID is written as an attribute only while this flag is true; after reading, the
        /// flag tells whether the attribute was present, since messageID alone would read 0 either
        /// way.
        /// </summary>
        [XmlIgnore]
        public bool messageIDSpecified;

        /// <summary>
        /// String attributes need no flag: a null value leaves the attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string description;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ExpZkratka;

        /// <summary>
        /// DataType date keeps only the day and drops the time of day; ExpTime with DataType time
        /// keeps only the time, so a full moment needs both attributes.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
        public System.DateTime ExpDate;

        [XmlIgnore]
        public bool ExpDateSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute(DataType="time")]
        public System.DateTime ExpTime;

        [XmlIgnore]
        public bool ExpTimeSpecified;
    }

    // XmlInclude registers these types with the serializer, so a member declared as seznamType can
    // hold any of them; such an instance is written with an xsi:type attribute naming its actual
    // type and is read back as that type.
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamSkladu))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamPredkontaci))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamCinnosti))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamUcOsnov))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamPrevodka))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamProdejka))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamDLVyd))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamDLPrij))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamVydejka))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamPrijemka))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamIntDokl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamBanDokl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamPokDokl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamPoptVyd))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamPoptPrij))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamNabVyd))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamNabPrij))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamObjVyd))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamObjPrij))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamFaktVyd))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamFaktPrij))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamZakazka))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamZasoba))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamVyrobka))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamKmKarta))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamFirem))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamStredisek))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamClenDPH))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamCenHladin))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamKurzListku))]
    public class seznamType {

        // Each list type derived from seznamType inherits this attribute and its actionSpecified
        // flag.
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public seznamTypeAction action;

        [XmlIgnore]
        public bool actionSpecified;
    }

    public class MoneyDataSeznamCenHladin : seznamType {

        /// <summary>
        /// XmlElement on the array writes each entry as a repeated CenovaHladina element directly
        /// inside the list, with no wrapper element; a null array writes nothing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CenovaHladina")]
        public cenovaHladinaType[] CenovaHladina;
    }

    public class cenovaHladinaType {

        public string Zkrat;

        public string Nazev;

        /// <summary>
        /// Typed as object, so a primitive value here is written with an xsi:type attribute naming
        /// its type.
        /// </summary>
        public object Pozn;

        public menaType Mena;

        /// <summary>
        /// A bool defaults to false, so SkupSpecified is what tells an explicit false apart from an
        /// absent element; SDPH works the same way.
        /// </summary>
        public bool Skup;

        [XmlIgnore]
        public bool SkupSpecified;

        public string Ceny;

        public bool SDPH;

        [XmlIgnore]
        public bool SDPHSpecified;

        public string Zaok;

        public kmKartaTypeZpusobZao ZpusobZao;

        [XmlIgnore]
        public bool ZpusobZaoSpecified;

        public string VychA;

        public string ZpusobZmA;

        public string VychB;

        public string ZpusobZmB;

        /// <summary>
        /// Five separate fields of the same type, each written as its own element Sleva1 to Sleva5
        /// and left out when null.
        /// </summary>
        public slevaType Sleva1;

        public slevaType Sleva2;

        public slevaType Sleva3;

        public slevaType Sleva4;

        public slevaType Sleva5;


    }

    public class partnerType {

        public firmaType Partner;
    }

    /// <summary>
    /// Used as partnerType.Partner and as intDoklType.Adresa, so any change here alters the element
    /// layout of both.
    /// </summary>
    public class firmaType {

        public string GUID;

        public string Nazev;

        public decimal SkupinaID;

        [XmlIgnore]
        public bool SkupinaIDSpecified;

        /// <summary>
        /// Adresa, ObchAdresa and FaktAdresa share adresaType, so all three are written with the
        /// same child elements.
        /// </summary>
        public adresaType Adresa;

        public string ObchNazev;

        public adresaType ObchAdresa;

        public string FaktNazev;

        public adresaType FaktAdresa;

        public telefonType Tel;

        public telefonType Fax;

        public telefonType Mobil;

        public string EMail;

        public string WWW;

        public string Spojeni;

        public string ICO;

        public string DIC;

        public bool PlatceDPH;

        [XmlIgnore]
        public bool PlatceDPHSpecified;

        public bool FyzOsoba;

        [XmlIgnore]
        public bool FyzOsobaSpecified;

        public string KodDanUr;

        public string Banka;

        public string Ucet;

        public string KodBanky;

        public string Specsym;

        public string Cinnosti;

        public string AdrKlice;

        public string Ceny;

        public bool Kredit;

        [XmlIgnore]
        public bool KreditSpecified;

        /// <summary>
        /// KreditVal has its own flag, independent of Kredit; either can be written without the
        /// other.
        /// </summary>
        public decimal KreditVal;

        [XmlIgnore]
        public bool KreditValSpecified;

        public bool SplatPoh;

        [XmlIgnore]
        public bool SplatPohSpecified;

        public bool SplatZav;

        [XmlIgnore]
        public bool SplatZavSpecified;

        public decimal SplPohDni;

        [XmlIgnore]
        public bool SplPohDniSpecified;

        public decimal SplZavDni;

        [XmlIgnore]
        public bool SplZavDniSpecified;

        public decimal Sleva;

        [XmlIgnore]
        public bool SlevaSpecified;

        public bool FlagSleva;

        [XmlIgnore]
        public bool FlagSlevaSpecified;

        public bool Mail;

        [XmlIgnore]
        public bool MailSpecified;

        public string Zprava;

        public string Poznamka;

        public string KodPartn;

        /// <summary>
        /// As with CenovaHladina, each entry is a repeated Osoba element with no wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Osoba")]
        public osobaType[] Osoba;

        public skupinaFiremType Skupina;
    }

    public class adresaType {

        public string Ulice;

        public string Misto;

        public string PSC;

        public string Stat;

        public string KodStatu;
    }

    public class telefonType {

        public string Pred;

        public string Cislo;

        public string Klap;
    }

    public class osobaType {

        public string Osloveni;

        public string TitulPred;

        public string TitulZa;

        public string Jmeno;

        public string Prijmeni;

        public int Pohlavi;

        [XmlIgnore]
        public bool PohlaviSpecified;

        public string Funkce;

        public adresaType Adresa;

        public telefonType Tel;

        public telefonType Fax;

        public telefonType Mobil;

        public string Spojeni;

        public string EMail;

        public bool Mail;

        [XmlIgnore]
        public bool MailSpecified;

        /// <summary>
        /// MailDatum has no Specified flag, so it is always written; left unset, it serializes as
        /// the day of DateTime.MinValue.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime MailDatum;

        public string Pozn;

        public string KodPartn;

        public bool Jednatel;

        [XmlIgnore]
        public bool JednatelSpecified;

    }

    public class skupinaFiremType {

        public string Zkratka;

        public string Nazev;

        /// <summary>
        /// As with cenovaHladinaType.Pozn, this is typed as object and written with an xsi:type
        /// attribute when it holds a primitive value.
        /// </summary>
        public object Poznamka;
    }

    /// <summary>
    /// One of the two element types allowed in intDoklType.Items; Castka has no flag and is always
    /// written, while TypCena and SazbaDPH are optional.
    /// </summary>
    public class rozuctPolozIDType {

        public string Popis;

        public string UcMD;

        public string UcD;

        public decimal Castka;

        public string Stred;

        public string Zakazka;

        public string Cinnost;

        public string ParSym;

        public string ParICO;

        public object Pozn;

        public bool TypCena;

        [XmlIgnore]
        public bool TypCenaSpecified;

        public decimal SazbaDPH;

        [XmlIgnore]
        public bool SazbaDPHSpecified;
    }

    public class intDoklType {

        public string Doklad;

        public string Popis;

        /// <summary>
        /// Both dates keep only the day and are written only while their Specified flag is true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DatUcPr;

        [XmlIgnore]
        public bool DatUcPrSpecified;

        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DatPln;

        [XmlIgnore]
        public bool DatPlnSpecified;

        public string VarSym;

        public string ParSym;

        public firmaType Adresa;

        public string PrKont;

        public string Cleneni;

        public string Stred;

        public string Zakazka;

        public string Cinnost;

        public decimal SSazba;

        [XmlIgnore]
        public bool SSazbaSpecified;

        public decimal ZSazba;

        [XmlIgnore]
        public bool ZSazbaSpecified;

        public souhrnDPHType SouhrnDPH;

        /// <summary>
        /// Celkem has no flag, so it is always written, as 0 when never set.
        /// </summary>
        public decimal Celkem;

        public object Pozn;

        public string DRada;

        public decimal DCislo;

        [XmlIgnore]
        public bool DCisloSpecified;

        public string Vyst;

        public bool KorekceCen;

        [XmlIgnore]
        public bool KorekceCenSpecified;

        public string TypDokl;

        /// <summary>
        /// The element name follows each entry's runtime type: rozuctPolozIDType is written as
        /// RozuctPolozka and normPolozIDType as NormPolozka. Reading maps each name back to its
        /// type and keeps mixed entries in document order. An entry of any other type makes
        /// serialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("RozuctPolozka", typeof(rozuctPolozIDType))]
        [System.Xml.Serialization.XmlElementAttribute("NormPolozka", typeof(normPolozIDType))]
        public object[] Items;
    }
}
