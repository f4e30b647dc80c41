/*
 * Maps an XML document whose root is MoneyData onto public fields for XmlSerializer. The root
 * holds one optional list per record kind, and each list derives from seznamType and carries an
 * action attribute. Nested types describe firms, addresses, phones, persons, price levels,
 * internal documents and their line items. A value-type member paired with an XmlIgnore'd
 * XxxSpecified bool follows the serializer's convention: on reading, the flag is set true only
 * when the element or attribute was present, and on writing the value is emitted only when the
 * flag is true. Reference-type members are null when absent. Field names are the element names, so
 * renaming a field changes the XML it matches.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Dorledex.MoneyS3.Entities
{
  /// <summary>
  /// The root element is named after the class and has no namespace; members without attributes
  /// become child elements in declaration order.
  /// </summary>
  [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
  public class MoneyData {
    /// <summary>
    /// Each Seznam field is one optional list element; a list missing from the XML stays null, so
    /// readers must check for null before using its items.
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
    
    /// <summary>
    /// A decimal cannot be null, so messageIDSpecified decides whether the attribute is written and
    /// reports whether it was read.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public decimal messageID;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool messageIDSpecified;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string description;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string ExpZkratka;
    
    /// <summary>
    /// DataType "date" carries only the calendar date, and ExpTime's "time" carries only the time
    /// of day, so the two fields together hold one timestamp.
    /// </summary>
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="date")]
    public System.DateTime ExpDate;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ExpDateSpecified;
    
    [System.Xml.Serialization.XmlAttributeAttribute(DataType="time")]
    public System.DateTime ExpTime;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ExpTimeSpecified;
  }

  

  // Lists every derived list type so the serializer can handle any of them wherever a member is
  // typed as seznamType.
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamSkladu))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamPredkontaci))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamCinnosti))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamVyrobka))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamUcOsnov))]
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
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamPrevodka))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamKmKarta))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamFirem))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamStredisek))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamClenDPH))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamCenHladin))]
  [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoneyDataSeznamKurzListku))]
  public class seznamType {
    
    // The action attribute is shared by every list; when actionSpecified is false, it is omitted
    // on writing and was absent on reading.
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public seznamTypeAction action;

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool actionSpecified;
  }

 

  public class MoneyDataSeznamCenHladin : seznamType {
    
    /// <summary>
    /// XmlElement on an array makes each price level a repeated CenovaHladina element directly
    /// inside the list, with no wrapping element.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("CenovaHladina")]
    public cenovaHladinaType[] CenovaHladina;
  }

  /// <summary>
  /// A price level record: code, name, currency, rounding settings and five discount slots, Sleva1
  /// to Sleva5.
  /// </summary>
  public class cenovaHladinaType {
    public string Zkrat;
    
    public string Nazev;
    
    public object Pozn;
    
    public menaType Mena;
    
    public bool Skup;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SkupSpecified;
    
    /// <summary>
    /// Ceny, Zaok and the Vych/ZpusobZm fields are kept as raw strings, so no format is checked
    /// when the XML is read.
    /// </summary>
    public string Ceny;
    
    public bool SDPH;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SDPHSpecified;
    
    public string Zaok;
    
    /// <summary>
    /// Reuses the card type's rounding enum; ZpusobZaoSpecified governs whether it is written.
    /// </summary>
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

  }

  

  /// <summary>
  /// Wraps a firm so that it appears as a Partner child element.
  /// </summary>
  public class partnerType {
    public firmaType Partner;
  }

  /// <summary>
  /// A firm record with three name-and-address pairs (main, trading, invoicing), split phone
  /// numbers, tax and bank identifiers, credit and due-day settings, and its contact persons.
  /// </summary>
  public class firmaType {
    public string GUID;
    
    public string Nazev;
    
    public decimal SkupinaID;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SkupinaIDSpecified;
    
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
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PlatceDPHSpecified;
    
    public bool FyzOsoba;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FyzOsobaSpecified;
    
    public string KodDanUr;
    
    public string Banka;
    
    public string Ucet;
    
    public string KodBanky;
    
    public string Specsym;
    
    /// <summary>
    /// Cinnosti and AdrKlice carry the firm's activities and address keys as plain strings.
    /// </summary>
    public string Cinnosti;
    
    public string AdrKlice;
    
    public string Ceny;
    
    public bool Kredit;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool KreditSpecified;
    
    /// <summary>
    /// KreditVal is written only when KreditValSpecified is true, independently of the Kredit flag.
    /// </summary>
    public decimal KreditVal;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool KreditValSpecified;
    
    public bool SplatPoh;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SplatPohSpecified;
    
    public bool SplatZav;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SplatZavSpecified;
    
    /// <summary>
    /// Due-day counts are decimals with their own Specified flags, so zero days and absent are told
    /// apart.
    /// </summary>
    public decimal SplPohDni;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SplPohDniSpecified;
    
    public decimal SplZavDni;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SplZavDniSpecified;
    
    public decimal Sleva;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SlevaSpecified;
    
    public bool FlagSleva;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool FlagSlevaSpecified;
    
    public bool Mail;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MailSpecified;
    
    public string Zprava;
    
    public string Poznamka;
    
    public string KodPartn;
    
    /// <summary>
    /// Contact persons appear as repeated Osoba elements directly inside the firm element.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("Osoba")]
    public osobaType[] Osoba;
    
    public skupinaFiremType Skupina;
  }

  /// <summary>
  /// An address split into street, place, postcode, country and country code, all optional strings.
  /// </summary>
  public class adresaType {
    public string Ulice;
    
    public string Misto;
    
    public string PSC;
    
    public string Stat;
    
    public string KodStatu;
  }

  /// <summary>
  /// A phone number split into prefix, number and extension.
  /// </summary>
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
    
    /// <summary>
    /// Pohlavi is an int that is written only when PohlaviSpecified is true.
    /// </summary>
    public int Pohlavi;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PohlaviSpecified;
    
    public string Funkce;
    
    public adresaType Adresa;
    
    public telefonType Tel;
    
    public telefonType Fax;
    
    public telefonType Mobil;
    
    public string Spojeni;
    
    public string EMail;
    
    public bool Mail;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MailSpecified;
    
    /// <summary>
    /// MailDatum has no Specified flag, so it is always written, as 0001-01-01 when it was never
    /// set.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime MailDatum;
    
    public string Pozn;
    
    public string KodPartn;
    
    public bool Jednatel;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool JednatelSpecified;
  }

  public class skupinaFiremType {
    public string Zkratka;
    
    public string Nazev;
    
    public object Poznamka;
  }

  /// <summary>
  /// An accounting split line with debit and credit accounts, an amount and allocation codes; the
  /// price type and VAT rate are optional.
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
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool TypCenaSpecified;
    
    public decimal SazbaDPH;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SazbaDPHSpecified;
  }

  /// <summary>
  /// An internal accounting document: dates, symbols, partner address, allocation codes, VAT
  /// summary, total and a mixed list of items.
  /// </summary>
  public class intDoklType {
    public string Doklad;
    
    public string Popis;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime DatUcPr;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DatUcPrSpecified;
    
    [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
    public System.DateTime DatPln;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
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
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SSazbaSpecified;
    
    public decimal ZSazba;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ZSazbaSpecified;
    
    public souhrnDPHType SouhrnDPH;
    
    public decimal Celkem;
    
    public object Pozn;
    
    public string DRada;
    
    public decimal DCislo;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DCisloSpecified;
    
    public string Vyst;
    
    public bool KorekceCen;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool KorekceCenSpecified;
    
    public string TypDokl;
    
    /// <summary>
    /// Each child element's name selects the item type (RozuctPolozka gives rozuctPolozIDType,
    /// NormPolozka gives normPolozIDType), and their order is kept. On writing, each entry's
    /// runtime type selects the element name, so only these two types can be stored.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("RozuctPolozka", typeof(rozuctPolozIDType))]
    [System.Xml.Serialization.XmlElementAttribute("NormPolozka", typeof(normPolozIDType))]
    public object[] Items;
  }

  /// <summary>
  /// VAT bases at rates 0, 5 and 22 and VAT amounts at 5 and 22 only, since a zero rate has no tax.
  /// Each has its own Specified flag.
  /// </summary>
  public class souhrnDPHType {
    public decimal Zaklad0;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool Zaklad0Specified;
    
    public decimal Zaklad5;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool Zaklad5Specified;
    
    public decimal Zaklad22;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool Zaklad22Specified;
    
    public decimal DPH5;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DPH5Specified;
    
    public decimal DPH22;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool DPH22Specified;
  }

  /// <summary>
  /// A normal document line with order number, text, price, price type, VAT rate, unit and
  /// quantity, each numeric value with its own Specified flag.
  /// </summary>
  public class normPolozIDType {
    public decimal Poradi;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool PoradiSpecified;
    
    public string Popis;
    
    public string Zkratka;
    
    public decimal Cena;
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool CenaSpecified;
    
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
