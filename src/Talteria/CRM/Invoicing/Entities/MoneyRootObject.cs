/*
 * Plain field-only classes that System.Xml.Serialization maps to and from XML. There are record
 * types such as sklDoklType, objednavkaType, banDoklType, zasobaType and kurzListekType, plus list
 * classes deriving from seznamType that each carry one array of records. Records nest by
 * reference: documents hold firmaType parties and item arrays, and items can nest further items.
 * All behaviour comes from the attributes. A value-type field paired with an ignored bool named
 * ...Specified is written only when that bool is true. Date fields lose their time part. Arrays
 * marked with XmlElement appear as repeated sibling elements with no wrapper.
 */
namespace Talteria.CRM.Invoicing.Entities
{
    
    /// <summary>
    /// Record type reused by seven list classes (Vyrobka, Prevodka, Prodejka, DLVyd, DLPrij,
    /// Vydejka, Prijemka), so adding or removing a field here changes all seven element kinds at
    /// once; only the element name around each record differs between those lists.
    /// </summary>
    public class sklDoklType {
        public string CisloDokla;
        public bool KPFromOdb;
        /// <summary>
        /// The serializer treats an ignored bool named after a field plus Specified as that field's
        /// presence flag. On write, KPFromOdb is emitted only when this is true, and on read it is
        /// set to true when the element is present. Setting KPFromOdb = true while leaving this
        /// false writes no KPFromOdb element at all, and the same pairing holds for every
        /// ...Specified field below.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KPFromOdbSpecified;
        /// <summary>
        /// DataType date writes only the calendar part of the DateTime, so a value of 14:30 on some
        /// day is written as that day's yyyy-MM-dd and reads back as midnight.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Datum;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatumSpecified;
        public souhrnDPHType SouhrnDPH;
        /// <summary>
        /// Celkem has no Specified partner, so it is always written and an unset value appears as 0
        /// rather than being left out; reference fields such as SouhrnDPH and the strings are left
        /// out when null.
        /// </summary>
        public decimal Celkem;
        public decimal Sleva;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SlevaSpecified;
        public string DRada;
        public string Stredisko;
        public string Zakazka;
        public string Cinnost;
        /// <summary>
        /// Declared as object instead of string, so what gets written depends on the runtime type
        /// of whatever is stored here; TextPredPo and TextZaPol share this shape.
        /// </summary>
        public object Popis;
        public string Vystavil;
        public string VyrizFaktu;
        public object TextPredPo;
        public object TextZaPol;
        public string Nadpis;
        public string ZkratTypuD;
        public decimal PorizCena;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PorizCenaSpecified;
        public string PopisX;
        public bool Fiskal;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FiskalSpecified;
        public decimal FisDoklad;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FisDokladSpecified;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatSkPoh;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatSkPohSpecified;
        public decimal SazbaDPH1;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPH1Specified;
        public decimal SazbaDPH2;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPH2Specified;
        public string PrimDoklad;
        public string ParSymbol;
        public skladType SkladProPr;
        public firmaType DodOdb;
        public firmaType KonecPrij;
        public firmaType MojeFirma;
        /// <summary>
        /// Each array entry becomes its own Polozka element directly inside the document element,
        /// with no wrapper element; a null or empty array writes no Polozka elements.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Polozka")]
        public polSklDoklType[] Polozka;
        public string TypTransakce;
        public string DodaciPodm;
        public string DruhDopravy;
    }
    
    /// <summary>
    /// Only string and object fields, so nothing here needs a Specified flag and a null field is
    /// simply not written.
    /// </summary>
    public class predkontaceType {
        public string Zkrat;
        public string Typ;
        public string Popis;
        public string UcMD;
        public string UcD;
        public string ZDUcMD;
        public string ZDUcD;
        public string SDUcMD;
        public string SDUcD;
        public string Cleneni;
        public object Pozn;
    }
    
    /// <summary>
    /// Record type for MoneyDataSeznamZasoba. Every value-type field is paired with a Specified
    /// flag, so a freshly constructed instance writes an empty Zasoba element: its reference fields
    /// are null, and its numbers, flags and dates stay out until their flags are set.
    /// </summary>
    public class zasobaType {
        public kmKartaType KmKarta;
        public skladType Sklad;
        public skupinaZasobType Skupina;
        /// <summary>
        /// Enum-typed field; like the numbers, it is written only when Druh_zasSpecified is true,
        /// so even its default member is left out otherwise.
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
        public stavZasobyType StavZasoby;
        public decimal Nak_Cena;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Nak_CenaSpecified;
        public decimal Posl_N_Cen;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Posl_N_CenSpecified;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Posl_Nak;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Posl_NakSpecified;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Posl_Prod;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Posl_ProdSpecified;
        public object Pozn;
        public string SklUcet;
        public object WWWPopis;
        public object WWWPopis2;
        public string Vyrobce;
        public decimal Sleva;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SlevaSpecified;
        public bool Novinka;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NovinkaSpecified;
        public bool Pripravuje;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PripravujeSpecified;
        public bool Vyprodej;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VyprodejSpecified;
        public bool ZakazProde;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZakazProdeSpecified;
        public string NazPodskup;
        public string Nomenklatu;
        public string URL_Zbozi;
        public bool VSleva;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VSlevaSpecified;
        public bool VAkce;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VAkceSpecified;
        public bool VNovinka;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VNovinkaSpecified;
        public bool PrvaStrana;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PrvaStranaSpecified;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime PlatnostDo;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PlatnostDoSpecified;
        public uctyPohybuType UcPohyb;
        public string UcVyrobkV;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatInv;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatInvSpecified;
        public decimal MnInv;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MnInvSpecified;
        /// <summary>
        /// Price entries are written as repeated PC elements of type zasobaTypePC directly inside
        /// Zasoba, with no wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PC")]
        public zasobaTypePC[] PC;
        public firmaType Posl_Dod;
    }
    
    /// <summary>
    /// Each of the three quantities has its own Specified flag, so a record can carry any subset of
    /// them; with none set, the StavZasoby element is written empty.
    /// </summary>
    public class stavZasobyType {
        public decimal Zasoba;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZasobaSpecified;
        public decimal Rezervace;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RezervaceSpecified;
        public decimal Objednano;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ObjednanoSpecified;
    }
    
    /// <summary>
    /// Empty base class. XmlInclude registers zasobaTypePC as a known subtype, so a zasobaTypePC
    /// held in a prodejniCenaType-typed member can be written with an xsi:type marker and read back
    /// as the subtype rather than the bare base.
    /// </summary>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(zasobaTypePC))]
    public class prodejniCenaType {
    }
    
    /// <summary>
    /// Derives from prodejniCenaType but only adds fields, so the base contributes no elements of
    /// its own.
    /// </summary>
    public class zasobaTypePC : prodejniCenaType {
        
        public cenovaHladinaType Hladina;
        
        public bool SDPH;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SDPHSpecified;
        
        public string Zaok;
        
        public zasobaTypePCZpusobZao ZpusobZao;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZpusobZaoSpecified;
        
        public menaType Mena;
        
        public zasobaTypePCVypPrCeny VypPrCeny;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VypPrCenySpecified;
        
        public string VychA;
        
        public string ZpusobZmA;
        
        public string VychB;
        
        public string ZpusobZmB;
        
        /// <summary>
        /// Five fixed cenaType slots rather than an array; a null slot is left out, so filling only
        /// Cena1 and Cena3 writes just those two elements.
        /// </summary>
        public cenaType Cena1;
        
        public cenaType Cena2;
        
        public cenaType Cena3;
        
        public cenaType Cena4;
        
        public cenaType Cena5;
    }
    
    /// <summary>
    /// Limit and Cena are always written, as 0 if unset, while Sleva appears only when
    /// SlevaSpecified is true.
    /// </summary>
    public class cenaType {
        public decimal Limit;
        public decimal Cena;
        public decimal Sleva;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SlevaSpecified;
    }
    
    public class clenDPHType {
        public string Zkrat;
        public string Popis;
        public string Typ;
        public string Kolonka;
        public string Pozn;
        public bool BezOdpoctu;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BezOdpoctuSpecified;
        public bool NoKoef;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NoKoefSpecified;
    }
    
    /// <summary>
    /// Same three-field shape as banDoklTypeValuty but a separate class, so instances of one cannot
    /// be assigned to the other; Celkem has no Specified flag and is always written.
    /// </summary>
    public class objednavkaTypeValuty {
        public menaType Mena;
        public souhrnDPHType SouhrnDPH;
        public decimal Celkem;
    }
    
    /// <summary>
    /// Record type shared by six list classes (PoptVyd, PoptPrij, NabVyd, NabPrij, ObjVyd,
    /// ObjPrij), so a change here alters all six. Unlike sklDoklType, it carries a numeric DCislo
    /// next to DRada and a nested Valuty block that is left out when null.
    /// </summary>
    public class objednavkaType {
        public string Doklad;
        public string Popis;
        public object Poznamka;
        public object TextPredPo;
        public object TextZaPol;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Vystaveno;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VystavenoSpecified;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Vyridit_do;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Vyridit_doSpecified;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Vyrizeno;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VyrizenoSpecified;
        public bool KPFromOdb;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KPFromOdbSpecified;
        public souhrnDPHType SouhrnDPH;
        public decimal Celkem;
        public decimal Sleva;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SlevaSpecified;
        public string DRada;
        /// <summary>
        /// DCislo is guarded by its own flag, so DCislo = 0 with DCisloSpecified = true still
        /// writes 0, while leaving the flag false writes nothing.
        /// </summary>
        public decimal DCislo;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DCisloSpecified;
        public string Stredisko;
        public string Zakazka;
        public string Cinnost;
        public string Vystavil;
        public bool NeRezervov;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NeRezervovSpecified;
        public bool PevneCeny;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PevneCenySpecified;
        public string PlatPodm;
        public string Doprava;
        public string Nadpis;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime VyriditNej;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VyriditNejSpecified;
        public string ZkratkaTyp;
        public string PrimDoklad;
        public bool NeVyrizova;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NeVyrizovaSpecified;
        public decimal SizDecDPH;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SizDecDPHSpecified;
        public decimal SizDecCelk;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SizDecCelkSpecified;
        public bool ZobrPoznVy;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZobrPoznVySpecified;
        public objednavkaTypeValuty Valuty;
        public decimal SazbaDPH1;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPH1Specified;
        public decimal SazbaDPH2;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPH2Specified;
        public firmaType DodOdb;
        public firmaType KonecPrij;
        public firmaType MojeFirma;
        [System.Xml.Serialization.XmlElementAttribute("Polozka")]
        public polObjednType[] Polozka;
        public string TypTransakce;
        public string DodaciPodm;
        public string DruhDopravy;
    }
    
    public class polObjednType {
        
        /// <summary>
        /// Choice field where the runtime type of Item picks the element name: kmKartaType gives
        /// KmKarta and polObjednTypeNesklPolozka gives NesklPolozka. A null Item writes neither,
        /// and the serializer rejects any other type when writing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("KmKarta", typeof(kmKartaType))]
        [System.Xml.Serialization.XmlElementAttribute("NesklPolozka", typeof(polObjednTypeNesklPolozka))]
        public object Item;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName;
        
        public string Popis;
        
        public object Poznamka;
        
        /// <summary>
        /// PocetMJ, ZbyvaMJ, Cena, SazbaDPH and TypCeny each need their Specified flag to appear.
        /// An item built with only PocetMJ = 3 and PocetMJSpecified = true writes just that
        /// quantity among these five.
        /// </summary>
        public decimal PocetMJ;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PocetMJSpecified;
        
        public decimal ZbyvaMJ;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZbyvaMJSpecified;
        
        public decimal Cena;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CenaSpecified;
        
        public decimal SazbaDPH;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SazbaDPHSpecified;
        
        public decimal TypCeny;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypCenySpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Vystaveno;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VystavenoSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Vyridit_do;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Vyridit_doSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Vyrizeno;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VyrizenoSpecified;
        
        public decimal Poradi;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PoradiSpecified;
        
        public string Stredisko;
        
        public string Zakazka;
        
        public string Cinnost;
        
        public string CenovaHlad;
        
        public decimal Valuty;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValutySpecified;
        
        /// <summary>
        /// XmlArrayItem wraps the array in a single SeznamVC element whose children are named
        /// VyrobniCislo, unlike the unwrapped Polozka arrays; a null array writes no SeznamVC
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("VyrobniCislo", IsNullable=false)]
        public vyrobniCisloType[] SeznamVC;
        
        /// <summary>
        /// Each SubPolozka holds another polObjednType through subPolObjType.Polozka, so items nest
        /// recursively inside Slozeni wrappers and the XML depth grows with each level.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("SubPolozka", IsNullable=false)]
        public subPolObjType[] Slozeni;
    }
    
    public class polObjednTypeNesklPolozka {
        public string Zkrat;
        public string MJ;
        public string UzivCode;
        public string Katalog;
        public string BarCode;
        public string TypZarDoby;
        public decimal ZarDoba;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZarDobaSpecified;
    }
    
    /// <summary>
    /// MJNaSadu is always written, as 0 if unset; Polozka is left out when null.
    /// </summary>
    public class subPolObjType {
        public decimal MJNaSadu;
        public polObjednType Polozka;
    }
    
    public class cinnostType {
        public string Zkrat;
        public string Nazev;
        public string Pozn;
    }
    
    public class strediskoType {
        public string Zkrat;
        public string Nazev;
        public string Pozn;
    }
    
    /// <summary>
    /// No field here has a Specified flag, so every value is always written: an unset Datum goes
    /// out as 0001-01-01 and unset rates as 0.
    /// </summary>
    public class kurzType {
        public string Banka;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Datum;
        public string Kod;
        public string Zeme;
        public decimal Mnozstvi;
        public decimal NBStred;
        public decimal DevizyNakup;
        public decimal DevizyProdej;
        public decimal ValutyNakup;
        public decimal ValutyProdej;
    }
    
    public class kurzListekType {
        public string Banka;
        public decimal PorCislo;
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Datum;
        /// <summary>
        /// Wrapped list written as one SeznamKurzu element with a Kurz child per entry.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Kurz", IsNullable=false)]
        public kurzType[] SeznamKurzu;
    }
    
    public class banDoklTypeValuty {
        public menaType Mena;
        public souhrnDPHType SouhrnDPH;
        public decimal Celkem;
    }
    
    /// <summary>
    /// Zkratka is typed object while the other three are strings; all four are left out when null.
    /// </summary>
    public class banDoklTypeUcet {
        public object Zkratka;
        public string CisloUctu;
        public string KodBanky;
        public string NazevBanky;
    }
    
    /// <summary>
    /// Record type for MoneyDataSeznamBanDokl. Unlike sklDoklType and objednavkaType, it has no
    /// Polozka array; its lines go into the choice field Item at the end.
    /// </summary>
    public class banDoklType {
        public bool Vydej;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VydejSpecified;
        public string Doklad;
        public string Popis;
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
        public decimal Vypis;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool VypisSpecified;
        public string IDPolozky;
        public string AdUcet;
        public string AdBanKod;
        public string VarSym;
        public string ParSym;
        public string KonSym;
        public string SpecSym;
        public firmaType Adresa;
        public banDoklTypeUcet Ucet;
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
        public banDoklTypeValuty Valuty;
        public object Pozn;
        public string DRada;
        public decimal DCislo;
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DCisloSpecified;
        public string Vyst;
        public string TypDokl;
        /// <summary>
        /// Choice between two array kinds: storing a rozuctPolozUDType[] writes
        /// SeznamRozuctPolozek, and a normPolozUDType[] writes SeznamNormPolozek. At most one of
        /// the two appears per record, and neither appears when Item is null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("SeznamRozuctPolozek", typeof(rozuctPolozUDType[]))]
        [System.Xml.Serialization.XmlElementAttribute("SeznamNormPolozek", typeof(normPolozUDType[]))]
        public object Item;
    }
    
    /// <summary>
    /// Every field is written every time, since none has a Specified flag: an unset bool appears as
    /// false and an unset decimal as 0.
    /// </summary>
    public class ucOsnovType {
        public string Ucet;
        public string Nazev;
        public bool Typ;
        public bool Saldo;
        public decimal Radek;
        public string UcPrev;
        public string Pozn;
        public decimal RadekZkr;
        public decimal DruhUctu;
        public decimal UcetTyp;
        public decimal UcetPodTyp;
        public bool Vnitro;
        public bool Technicky;
        public bool Opravky;
        public decimal DruhCin;
    }
    
    /// <summary>
    /// Each list class from here to the end inherits from seznamType and adds one array. Its
    /// entries are written as repeated elements named after the array, with no wrapper between the
    /// list and its entries.
    /// </summary>
    public class MoneyDataSeznamKurzListku : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("KurzListek")]
        public kurzListekType[] KurzListek;
    }
    
    public class MoneyDataSeznamStredisek : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Stredisko")]
        public strediskoType[] Stredisko;
    }
    
    public class MoneyDataSeznamUcOsnov : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("UcOsnova")]
        public ucOsnovType[] UcOsnova;
    }
    
    public class MoneyDataSeznamPredkontaci : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Predkontace")]
        public predkontaceType[] Predkontace;
    }
    
    public class MoneyDataSeznamClenDPH : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("ClenDPH")]
        public clenDPHType[] ClenDPH;
    }
    
    public class MoneyDataSeznamCinnosti : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Cinnost")]
        public cinnostType[] Cinnost;
    }
    
    /// <summary>
    /// This and the next six list classes all hold sklDoklType records and differ only in the
    /// element name each entry is written under.
    /// </summary>
    public class MoneyDataSeznamVyrobka : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Vyrobka")]
        public sklDoklType[] Vyrobka;
    }
    
    public class MoneyDataSeznamPrevodka : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Prevodka")]
        public sklDoklType[] Prevodka;
    }
    
    public class MoneyDataSeznamProdejka : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Prodejka")]
        public sklDoklType[] Prodejka;
    }
    
    public class MoneyDataSeznamDLVyd : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("DLVyd")]
        public sklDoklType[] DLVyd;
    }
    
    public class MoneyDataSeznamDLPrij : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("DLPrij")]
        public sklDoklType[] DLPrij;
    }
    
    public class MoneyDataSeznamVydejka : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Vydejka")]
        public sklDoklType[] Vydejka;
    }
    
    public class MoneyDataSeznamPrijemka : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Prijemka")]
        public sklDoklType[] Prijemka;
    }
    
    public class MoneyDataSeznamIntDokl : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("IntDokl")]
        public intDoklType[] IntDokl;
    }
    
    public class MoneyDataSeznamBanDokl : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("BanDokl")]
        public banDoklType[] BanDokl;
    }
    
    public class MoneyDataSeznamPokDokl : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("PokDokl")]
        public pokDoklType[] PokDokl;
    }
    
    /// <summary>
    /// This and the next five list classes all reuse objednavkaType, so their entries share one
    /// layout under six different element names.
    /// </summary>
    public class MoneyDataSeznamPoptVyd : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("PoptVyd")]
        public objednavkaType[] PoptVyd;
    }
    
    public class MoneyDataSeznamPoptPrij : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("PoptPrij")]
        public objednavkaType[] PoptPrij;
    }
    
    public class MoneyDataSeznamNabVyd : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("NabVyd")]
        public objednavkaType[] NabVyd;
    }
    
    public class MoneyDataSeznamNabPrij : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("NabPrij")]
        public objednavkaType[] NabPrij;
    }
    
    public class MoneyDataSeznamObjVyd : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("ObjVyd")]
        public objednavkaType[] ObjVyd;
    }
    
    public class MoneyDataSeznamObjPrij : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("ObjPrij")]
        public objednavkaType[] ObjPrij;
    }
    
    /// <summary>
    /// FaktVyd and FaktPrij both hold fakturaType records; only the element name separates them.
    /// </summary>
    public class MoneyDataSeznamFaktVyd : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("FaktVyd")]
        public fakturaType[] FaktVyd;
    }
    
    public class MoneyDataSeznamFaktPrij : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("FaktPrij")]
        public fakturaType[] FaktPrij;
    }
    
    public class MoneyDataSeznamZakazka : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Zakazka")]
        public zakazkaType[] Zakazka;
    }
    
    public class MoneyDataSeznamZasoba : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Zasoba")]
        public zasobaType[] Zasoba;
    }
    
    public class MoneyDataSeznamSkladu : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Sklad")]
        public skladType[] Sklad;
    }
    
    public class MoneyDataSeznamKmKarta : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("KmKarta")]
        public kmKartaType[] KmKarta;
    }
    
    /// <summary>
    /// Entries are written as Firma elements using the same firmaType that the document records
    /// reference for their parties.
    /// </summary>
    public class MoneyDataSeznamFirem : seznamType {
        
        [System.Xml.Serialization.XmlElementAttribute("Firma")]
        public firmaType[] Firma;
    }
}
