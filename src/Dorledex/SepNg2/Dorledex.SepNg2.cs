/*
 * Declares the persistence interfaces for the Sep entities. Every interface extends the same four
 * Ojb.Net.Framework.Po contracts: IEditable, ICreatable, IDeletable and IPersistable. Settable
 * properties carry the Mutator attribute. Many entities expose a foreign key twice: once as a
 * scalar id and once as a reference to the related ISep interface. Types from
 * Ojb.Net.Facade.NullableTypes mark values that may be absent. Only the interfaces' Id and
 * ZakazkaID properties are read-only and carry no Mutator.
 */
namespace Dorledex.SepNg2
{
    using System;
    using Ojb.Net.Facade.Persist;
    
    /// <summary>
    /// Exposes both the scalar IdUzivatelbt and the ISepUzivatelbt reference. An interface holds no
    /// code, so keeping the two in step is left to the implementing class.
    /// </summary>
    public interface ISepExterniuzivatelbt : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        /// <summary>
        /// NullableInt32 lets this id hold no value, unlike the plain int IdUzivatelbt below it.
        /// </summary>
        [Mutator]
        Ojb.Net.Facade.NullableTypes.NullableInt32 IdKontaktniosoba { get; set; }
        [Mutator]
        int IdUzivatelbt { get; set; }
        [Mutator]
        ISepUzivatelbt SepUzivatelbt { get; set; }
    }
    
    /// <summary>
    /// Carries a single decimal. ISepUzivatelsep reaches it through its optional IdHodinovasazba
    /// and its SepHodinovasazba reference.
    /// </summary>
    public interface ISepHodinovasazba : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        decimal Sazba { get; set; }
    }
    
    /// <summary>
    /// Has the same id-plus-reference shape as ISepTeamleader and ISepVedouciprojektu, each
    /// pointing at ISepUzivatelsep. ISepProjekthistorie refers to it through IdObchodnik and
    /// SepObchodnik.
    /// </summary>
    public interface ISepObchodnik : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        int IdUzivatelsep { get; set; }
        [Mutator]
        ISepUzivatelsep SepUzivatelsep { get; set; }
    }

    /// <summary>
    /// Has no scalar ids, only the two references, so it joins an ISepTypprace to an ISepUsek.
    /// ISepPovolenyuzivatel, ISepPuvodce and ISepResitel follow the same reference-only pattern.
    /// </summary>
    public interface ISepPovolenytypprace : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        ISepTypprace SepTypprace { get; set; }
        [Mutator]
        ISepUsek SepUsek { get; set; }
    }
    
    public interface ISepPovolenyuzivatel : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        ISepUsek SepUsek { get; set; }
        [Mutator]
        ISepUzivatelsep SepUzivatelsep { get; set; }
    }

    /// <summary>
    /// Pairs each reference with a plain int id. Neither relation can be set to "no value" through
    /// the id, because both ids are non-nullable.
    /// </summary>
    public interface ISepPozadavek : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        int IdEtapa { get; set; }
        [Mutator]
        int IdUzivatelbt { get; set; }
        [Mutator]
        ISepEtapa SepEtapa { get; set; }
        [Mutator]
        ISepUzivatelbt SepUzivatelbt { get; set; }
    }

    public interface ISepProjekt : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        DateTime Vytvoreno { get; set; }
        [Mutator]
        string Vytvoril { get; set; }
		/// <summary>
		/// Has no setter and no Mutator, so callers can only read ZakazkaID through this interface.
		/// </summary>
		int ZakazkaID { get; }
    }
    
    public interface ISepProjekthistorie : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
		/// <summary>
		/// Read-only here, while every other member of this interface is settable.
		/// </summary>
		int Id { get; }
        [Mutator]
		int IdProjekt { get; set; }
        [Mutator]
		int IdTypprojektu { get; set; }
        [Mutator]
		int IdObchodnik { get; set; }
        [Mutator]
		string Nazev { get; set; }
        [Mutator]
		string Popis { get; set; }
        [Mutator]
		decimal Rozpocet { get; set; }
        [Mutator]
		bool Aktivni { get; set; }
        [Mutator]
		DateTime Zmeneno { get; set; }
        [Mutator]
		string Zmenil { get; set; }
        /// <summary>
        /// The firm is identified by an optional Guid, with FirmName kept as a separate string
        /// beside it.
        /// </summary>
        [Mutator]
		Ojb.Net.Facade.NullableTypes.NullableGuid IdFirma { get; set; }
        [Mutator]
		string FirmName { get; set; }
        [Mutator]
		ISepTypprojektu SepTypprojektu { get; set; }
        [Mutator]
		ISepProjekt SepProjekt { get; set; }
        [Mutator]
		ISepObchodnik SepObchodnik { get; set; }
        /// <summary>
        /// These three ids are optional NullableInt32 values; ObchodniPripadNazev is a separate
        /// string alongside IdObchodniPripad.
        /// </summary>
        [Mutator]
		Ojb.Net.Facade.NullableTypes.NullableInt32 IdReference { get; set; }
        [Mutator]
		Ojb.Net.Facade.NullableTypes.NullableInt32 IdObchodniPripad { get; set; }
        [Mutator]
		string ObchodniPripadNazev { get; set; }
        [Mutator]
		Ojb.Net.Facade.NullableTypes.NullableInt32 IdPrimarniSkupina { get; set; }
    }

    /// <summary>
    /// Required links (IdUsek, IdTypprace, IdUzivatelsep) are plain ints. The link that may be
    /// absent, IdChyba, is nullable, and each id also has a matching reference property.
    /// </summary>
    public interface ISepProvedenaprace : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        int IdUsek { get; set; }
        [Mutator]
        int IdTypprace { get; set; }
        [Mutator]
		Ojb.Net.Facade.NullableTypes.NullableInt32 IdChyba { get; set; }
        [Mutator]
        int IdUzivatelsep { get; set; }
        /// <summary>
        /// Cas is a NullableDouble and Cena a NullableDecimal, so either can be unset independently
        /// of the other.
        /// </summary>
        [Mutator]
		Ojb.Net.Facade.NullableTypes.NullableDouble Cas { get; set; }
        [Mutator]
        string Popis { get; set; }
        [Mutator]
		DateTime DatumPrace { get; set; }
        [Mutator]
		bool Aktivni { get; set; }
        [Mutator]
		bool Fakturovano { get; set; }
        /// <summary>
        /// Vytvoreno is a plain DateTime, while Zmeneno below is nullable. In the two history
        /// interfaces, by contrast, Zmeneno is a plain DateTime.
        /// </summary>
        [Mutator]
		DateTime Vytvoreno { get; set; }
        [Mutator]
		string Vytvoril { get; set; }
        [Mutator]
		Ojb.Net.Facade.NullableTypes.NullableDateTime Zmeneno { get; set; }
        [Mutator]
		string Zmenil { get; set; }
        [Mutator]
		Ojb.Net.Facade.NullableTypes.NullableDecimal Cena { get; set; }
        [Mutator]
		ISepChyba SepChyba { get; set; }
        [Mutator]
		ISepUzivatelsep SepUzivatelsep { get; set; }
        [Mutator]
		ISepUsek SepUsek { get; set; }
        [Mutator]
        ISepTypprace SepTypprace { get; set; }
    }
    
    public interface ISepPuvodce : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        ISepUzivatelsep SepUzivatelsep { get; set; }
        [Mutator]
        ISepChyba SepChyba { get; set; }
    }

    public interface ISepResitel : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        ISepChyba SepChyba { get; set; }
        [Mutator]
        ISepUzivatelsep SepUzivatelsep { get; set; }
    }
    
    /// <summary>
    /// Exposes only string properties; no reference to it appears in the other interfaces here.
    /// </summary>
    public interface ISepStavetapy : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        string Stavetapy { get; set; }
        [Mutator]
        string Popis { get; set; }
    }

    /// <summary>
    /// ISepUsekhistorie refers to it through IdStavuseku and SepStavuseku.
    /// </summary>
    public interface ISepStavuseku : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        string Stavuseku { get; set; }
    }

    public interface ISepTeamleader : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        int IdUzivatelsep { get; set; }
        [Mutator]
        ISepUzivatelsep SepUzivatelsep { get; set; }
    }
    
    /// <summary>
    /// ISepPovolenytypprace and ISepProvedenaprace refer to this single-string entity.
    /// </summary>
    public interface ISepTypprace : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        string Typprace { get; set; }
    }

    /// <summary>
    /// ISepProjekthistorie refers to it through IdTypprojektu and SepTypprojektu.
    /// </summary>
    public interface ISepTypprojektu : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        string Typprojektu { get; set; }
        [Mutator]
        string Popis { get; set; }
    }
    
    public interface ISepUsek : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        DateTime Vytvoreno { get; set; }
        [Mutator]
        string Vytvoril { get; set; }
    }
    
    public interface ISepUsekhistorie : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        /// <summary>
        /// Read-only, as in ISepProjekthistorie; the remaining members are settable.
        /// </summary>
        int Id { get; }
        [Mutator]
        int IdUsek { get; set; }
        [Mutator]
        int IdEtapa { get; set; }
        [Mutator]
        int IdStavuseku { get; set; }
        /// <summary>
        /// Holds the ISepTeamleader key as a plain int, with SepTeamleader as its reference
        /// counterpart.
        /// </summary>
        [Mutator]
        int IdTeamleader { get; set; }
        [Mutator]
        string Nazev { get; set; }
        [Mutator]
        DateTime Termin { get; set; }
        [Mutator]
        decimal Rozpocet { get; set; }
        [Mutator]
        DateTime Zmeneno { get; set; }
        [Mutator]
        string Zmenil { get; set; }
        [Mutator]
        bool Aktivni { get; set; }
        [Mutator]
        ISepStavuseku SepStavuseku { get; set; }
        [Mutator]
        ISepTeamleader SepTeamleader { get; set; }
        [Mutator]
        ISepUsek SepUsek { get; set; }
        [Mutator]
        ISepEtapa SepEtapa { get; set; }
        /// <summary>
        /// Cerpano is a decimal like Rozpocet, although it is declared after the reference
        /// properties.
        /// </summary>
        [Mutator]
        decimal Cerpano { get; set; }
    }

    public interface ISepUzivatelsep : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        string UzivatelskeJmeno { get; set; }
        [Mutator]
        string UzivatelskeJmenoFull { get; set; }
        /// <summary>
        /// Optional, so an ISepUzivatelsep may exist without an ISepHodinovasazba.
        /// </summary>
        [Mutator]
        Ojb.Net.Facade.NullableTypes.NullableInt32 IdHodinovasazba { get; set; }
        [Mutator]
        ISepHodinovasazba SepHodinovasazba { get; set; }
        /// <summary>
        /// Declared as a plain int, so, unlike IdHodinovasazba, it cannot be left without a value.
        /// </summary>
        [Mutator]
        int PocetPovolenychDniZpet { get; set; }
        [Mutator]
		string InterniEmail { get; set; }
    }
    
    public interface ISepVedouciprojektu : Ojb.Net.Framework.Po.IEditable, Ojb.Net.Framework.Po.ICreatable, Ojb.Net.Framework.Po.IDeletable, Ojb.Net.Framework.Po.IPersistable
    {
        [Mutator]
        int IdUzivatelsep { get; set; }
        [Mutator]
        ISepUzivatelsep SepUzivatelsep { get; set; }
    }
}
