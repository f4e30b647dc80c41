/*
 * Holds one SepEtapahistorie record as a serializable EditableObject. Its fields are exposed
 * through plain get/set properties, each marked with MutatorAttribute, and a read-only Id comes
 * from the base class key. The long constructor passes a primary key to the base class and fills
 * the int id fields and every value. The reference constructor calls the parameterless base
 * constructor and stores related objects instead of their ids. No setter keeps an id field and its
 * matching reference in step.
 */
using System;
using Ojb.Net.Framework.Cache;
using Ojb.Net.Framework.Po;
using Ojb.Net.Facade.Env;
using Ojb.Net.Facade.Exceptions;
using Ojb.Net.Facade.Persist;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Po;
 
namespace Dorledex.SepNg2
{
	[Serializable]
	public class SepEtapahistorie : EditableObject, ISepEtapahistorie, IEditable, ICreatable, IDeletable, IPersistable
	{
		/// <summary>
		/// The four int id fields here and the four interface references below describe the same
		/// relations in two forms. Each constructor fills only one of the two sets.
		/// </summary>
		private int _idEtapa;
		private int _idProjekt;
		private int _idStavetapy;
		private int _idVedouciprojektu;
		private string _nazev;
		private DateTime _termin;
		private decimal _rozpocet;
		private NullableDecimal _externinaklady;
		private DateTime _zmeneno;
		private string _zmenil;
		private bool _aktivni;
		private NullableGuid _idFirma;
		private decimal _cerpano;
		private ISepEtapa _sepEtapa;
		private ISepVedouciprojektu _sepVedouciprojektu;
		private ISepStavetapy _sepStavetapy;
		private ISepProjekt _sepProjekt;
		private NullableInt32 _idReference;

		/// <summary>
		/// Parameterless constructor calls base() with no key. Every int, decimal and bool field
		/// stays at 0 or false, and every string and reference stays null.
		/// </summary>
		public SepEtapahistorie() : base()
		{
		}

		/// <summary>
		/// Keyed constructor: primaryKey goes to the base constructor and every value is copied in.
		/// The four relation references stay null until they are set through their properties.
		/// </summary>
		public SepEtapahistorie(int primaryKey, int idEtapa, int idProjekt, int idStavetapy, int idVedouciprojektu, string nazev, DateTime termin, decimal rozpocet, NullableDecimal externinaklady, DateTime zmeneno, string zmenil, bool aktivni, NullableGuid idFirma, decimal cerpano, NullableInt32 idReference) : base(primaryKey)
		{
			_idEtapa = idEtapa;
			_idProjekt = idProjekt;
			_idStavetapy = idStavetapy;
			_idVedouciprojektu = idVedouciprojektu;
			_nazev = nazev;
			_termin = termin;
			_rozpocet = rozpocet;
			_externinaklady = externinaklady;
			_zmeneno = zmeneno;
			_zmenil = zmenil;
			_aktivni = aktivni;
			_cerpano = cerpano;
			_idFirma = idFirma;
			_idReference = idReference;
		}

		/// <summary>
		/// Reference constructor with no key. IdEtapa, IdProjekt, IdStavetapy and IdVedouciprojektu
		/// stay 0. It has no parameters for Externinaklady, Cerpano or IdReference, which keep
		/// their defaults.
		/// </summary>
		public SepEtapahistorie(ISepEtapa sepEtapa, ISepVedouciprojektu sepVedouciprojektu, ISepStavetapy sepStavetapy, ISepProjekt sepProjekt, string nazev, DateTime termin, decimal rozpocet, DateTime zmeneno, string zmenil, bool aktivni, NullableGuid idFirma) : base()
		{
			_sepEtapa = sepEtapa;
			_sepVedouciprojektu = sepVedouciprojektu;
			_sepStavetapy = sepStavetapy;
			_sepProjekt = sepProjekt;
			_nazev = nazev;
			_termin = termin;
			_rozpocet = rozpocet;
			_zmeneno = zmeneno;
			_zmenil = zmenil;
			_aktivni = aktivni;
			_idFirma = idFirma;
		}

		public virtual int Id
		{
			// Reads the first element of the base class's PrimaryKey and casts it to int. There is
			// no setter, so in this class the key is given only through the keyed constructor.
			get { return (int)base.PrimaryKey[0]; }
		}

		[MutatorAttribute()]  
		public virtual int IdEtapa
		{
			get { return _idEtapa; }
			set { _idEtapa = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdProjekt
		{
			get { return _idProjekt; }
			set { _idProjekt = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdStavetapy
		{
			get { return _idStavetapy; }
			set { _idStavetapy = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdVedouciprojektu
		{
			get { return _idVedouciprojektu; }
			set { _idVedouciprojektu = value; }
		}

		[MutatorAttribute()]  
		public virtual string Nazev
		{
			get { return _nazev; }
			set { _nazev = value; }
		}

		[MutatorAttribute()]  
		public virtual DateTime Termin
		{
			get { return _termin; }
			set { _termin = value; }
		}

		[MutatorAttribute()]  
		public virtual decimal Rozpocet
		{
			get { return _rozpocet; }
			set { _rozpocet = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableDecimal Externinaklady
		{
			get { return _externinaklady; }
			set { _externinaklady = value; }
		}

		[MutatorAttribute()]  
		public virtual DateTime Zmeneno
		{
			get { return _zmeneno; }
			set { _zmeneno = value; }
		}

		[MutatorAttribute()]  
		public virtual string Zmenil
		{
			get { return _zmenil; }
			set { _zmenil = value; }
		}

		[MutatorAttribute()]  
		public virtual bool Aktivni
		{
			get { return _aktivni; }
			set { _aktivni = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableGuid IdFirma
		{
			get { return _idFirma; }
			set { _idFirma = value; }
		}

		[MutatorAttribute()]  
		public virtual decimal Cerpano
		{
			get { return _cerpano; }
			set { _cerpano = value; }
		}

		/// <summary>
		/// Setting SepEtapa does not change IdEtapa, and setting IdEtapa does not change SepEtapa.
		/// The same holds for the other three references below and their id properties.
		/// </summary>
		[MutatorAttribute()]  
		public virtual ISepEtapa SepEtapa
		{
			get { return _sepEtapa; }
			set { _sepEtapa = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepVedouciprojektu SepVedouciprojektu
		{
			get { return _sepVedouciprojektu; }
			set { _sepVedouciprojektu = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepStavetapy SepStavetapy
		{
			get { return _sepStavetapy; }
			set { _sepStavetapy = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepProjekt SepProjekt
		{
			get { return _sepProjekt; }
			set { _sepProjekt = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableInt32 IdReference
		{
			get { return _idReference; }
			set { _idReference = value; }
		}
	}
}
