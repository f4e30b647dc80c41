/*
 * Holds one SepProvedenaprace record as a serializable EditableObject. It carries DatumPrace, Cas,
 * Popis, Cena, the Aktivni and Fakturovano flags, creation and change data, and links to SepUsek,
 * SepTypprace, SepChyba and SepUzivatelsep kept both as ids and as references. The shorter keyed
 * constructor forwards to the full one and passes null for Cena. The reference constructor stores
 * three related objects and nothing else. Properties are plain get/set pairs marked with
 * MutatorAttribute, with no checks or conversions.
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
	public class SepProvedenaprace : EditableObject, ISepProvedenaprace, IEditable, ICreatable, IDeletable, IPersistable
	{
		/// <summary>
		/// Four relations are held twice: _idUsek, _idTypprace, _idChyba and _idUzivatelsep as ids,
		/// and the four references at the end as objects. No code here copies one form to the
		/// other.
		/// </summary>
		private int _idUsek;
		private int _idTypprace;
		private NullableInt32 _idChyba;
		private int _idUzivatelsep;
		private NullableDouble _cas;
		private string _popis;
		private DateTime _datumPrace;
		private bool _aktivni;
		private bool _fakturovano;
		private DateTime _vytvoreno;
		private string _vytvoril;
		/// <summary>
		/// _zeneno uses NullableDateTime, while _vytvoreno is a plain DateTime; the shorter
		/// constructor converts between the two.
		/// </summary>
		private NullableDateTime _zmeneno;
		private string _zmenil;
		private NullableDecimal _cena;
		private ISepChyba _sepChyba;
		private ISepUzivatelsep _sepUzivatelsep;
		private ISepUsek _sepUsek;
		private ISepTypprace _sepTypprace;

		/// <summary>
		/// Parameterless constructor; the implicit base() call runs and every field keeps its
		/// default.
		/// </summary>
		public SepProvedenaprace() 
		{
		}
		/// <summary>
		/// Takes zmeneno as a plain DateTime and converts it with an explicit cast to
		/// NullableDateTime. It passes null cast to NullableDecimal as cena, so Cena holds that
		/// null value.
		/// </summary>
		public SepProvedenaprace(int primaryKey, int idUsek, int idTypprace, NullableInt32 idChyba, int idUzivatelsep, NullableDouble cas, string popis, DateTime datumPrace, bool aktivni, bool fakturovano, DateTime vytvoreno, string vytvoril, DateTime zmeneno, string zmenil) : this( primaryKey,  idUsek,  idTypprace,  idChyba,  idUzivatelsep,  cas,  popis,  datumPrace,  aktivni,  fakturovano,  vytvoreno,  vytvoril, (NullableDateTime)zmeneno,  zmenil, (NullableDecimal) null)
		{
			
		}
		/// <summary>
		/// Full keyed constructor: primaryKey goes to the base class and every value and id is
		/// copied in. The four references stay null.
		/// </summary>
		public SepProvedenaprace(int primaryKey, int idUsek, int idTypprace, NullableInt32 idChyba, int idUzivatelsep, NullableDouble cas, string popis, DateTime datumPrace, bool aktivni, bool fakturovano, DateTime vytvoreno, string vytvoril, NullableDateTime zmeneno, string zmenil, NullableDecimal cena ) : base(primaryKey)
		{
			_idUsek = idUsek;
			_idTypprace = idTypprace;
			_idChyba = idChyba;
			_idUzivatelsep = idUzivatelsep;
			_cas = cas;
			_popis = popis;
			_datumPrace = datumPrace;
			_aktivni = aktivni;
			_fakturovano = fakturovano;
			_vytvoreno = vytvoreno;
			_vytvoril = vytvoril;
			_zmeneno = zmeneno;
			_zmenil = zmenil;
			_cena = cena;
		}

		/// <summary>
		/// No key and no explicit base call, so the implicit base() runs. Only three references are
		/// set: SepChyba stays null and every int id stays 0.
		/// </summary>
		public SepProvedenaprace(ISepUzivatelsep sepUzivatelsep, ISepUsek sepUsek, ISepTypprace sepTypprace)
		{
			_sepUzivatelsep = sepUzivatelsep;
			_sepUsek = sepUsek;
			_sepTypprace = sepTypprace;
		}
		

		[MutatorAttribute()]  
		public virtual int IdUsek
		{
			get { return _idUsek; }
			set { _idUsek = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableDecimal Cena
		{
			get { return _cena; }
			set {  _cena = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdTypprace
		{
			get { return _idTypprace; }
			set { _idTypprace = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableInt32 IdChyba
		{
			get { return _idChyba; }
			set { _idChyba = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdUzivatelsep
		{
			get { return _idUzivatelsep; }
			set { _idUzivatelsep = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableDouble Cas
		{
			get { return _cas; }
			set { _cas = value; }
		}

		[MutatorAttribute()]  
		public virtual string Popis
		{
			get { return _popis; }
			set { _popis = value; }
		}

		[MutatorAttribute()]  
		public virtual DateTime DatumPrace
		{
			get { return _datumPrace; }
			set { _datumPrace = value; }
		}

		[MutatorAttribute()]  
		public virtual bool Aktivni
		{
			get { return _aktivni; }
			set { _aktivni = value; }
		}

		[MutatorAttribute()]  
		public virtual bool Fakturovano
		{
			get { return _fakturovano; }
			set { _fakturovano = value; }
		}

		[MutatorAttribute()]  
		public virtual DateTime Vytvoreno
		{
			get { return _vytvoreno; }
			set { _vytvoreno = value; }
		}

		[MutatorAttribute()]  
		public virtual string Vytvoril
		{
			get { return _vytvoril; }
			set { _vytvoril = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableDateTime Zmeneno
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
		public virtual ISepChyba SepChyba
		{
			get { return _sepChyba; }
			set { _sepChyba = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepUzivatelsep SepUzivatelsep
		{
			get { return _sepUzivatelsep; }
			set { _sepUzivatelsep = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepUsek SepUsek
		{
			get { return _sepUsek; }
			set { _sepUsek = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepTypprace SepTypprace
		{
			get { return _sepTypprace; }
			set { _sepTypprace = value; }
		}
	}
}
