/*
 * Holds one SepProjekthistorie record as a serializable EditableObject. It carries name,
 * description, budget, change, reference and Cerpano fields, plus related SepTypprojektu,
 * SepProjekt and SepObchodnik objects. The long keyed constructor fills every value and id but no
 * reference. The two reference constructors store the three related objects instead of their ids
 * and leave those ids at 0. Cerpano and CerpanoNaklady have no setters, so only the keyed
 * constructor can give them a value.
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
	public class SepProjekthistorie : EditableObject, ISepProjekthistorie, IEditable, ICreatable, IDeletable, IPersistable
	{
		/// <summary>
		/// IdProjekt, IdTypprojektu and IdObchodnik stand for the same relations as the three
		/// references below. No code here keeps each pair in step.
		/// </summary>
		private int _idProjekt;
		private int _idTypprojektu;
		private int _idObchodnik;
		private string _nazev;
		private string _popis;
		private decimal _rozpocet;
		private bool _aktivni;
		private DateTime _zmeneno;
		private string _zmenil;
		private NullableGuid _idFirma;
		private ISepTypprojektu _sepTypprojektu;
		private ISepProjekt _sepProjekt;
		private ISepObchodnik _sepObchodnik;
		private decimal _cerpano;
		private string _firmname;
		private NullableInt32 _idReference;
		private NullableInt32 _idObchodniPripad;
		private String _ObchodniPripadNazev;
		private NullableInt32 _idPrimarniSkupina;
		private NullableDateTime _terminZakazky;
		private decimal _cerpanoNaklady;

		/// <summary>
		/// Parameterless constructor; the implicit base() call runs and every field keeps its
		/// default.
		/// </summary>
		public SepProjekthistorie() 
		{
		}

		/// <summary>
		/// Keyed constructor: primaryKey goes to the base class and all eighteen other arguments
		/// are copied in. The three references stay null.
		/// </summary>
		public SepProjekthistorie(int primaryKey, int idProjekt, int idTypprojektu, int idObchodnik, string nazev, string popis, decimal rozpocet, bool aktivni, DateTime zmeneno, string zmenil, NullableGuid idFirma, decimal cerpano, string firmname, NullableInt32 idReference , NullableInt32 idObchodniPripad, string obchodniPripadNazev, NullableInt32 idPrimarniSkupina, NullableDateTime terminZakazky, decimal cerpanoNaklady) : base(primaryKey)
		{
			_idProjekt = idProjekt;
			_idTypprojektu = idTypprojektu;
			_idObchodnik = idObchodnik;
			_nazev = nazev;
			_popis = popis;
			_rozpocet = rozpocet;
			_aktivni = aktivni;
			_zmeneno = zmeneno;
			_zmenil = zmenil;
			_idFirma = idFirma;
			_cerpano = cerpano;
			_firmname = firmname;
			_idReference = idReference;
			_idObchodniPripad = idObchodniPripad;
			_ObchodniPripadNazev = obchodniPripadNazev;
			_idPrimarniSkupina = idPrimarniSkupina;
			_terminZakazky = terminZakazky;
			_cerpanoNaklady = cerpanoNaklady;
		}

		/// <summary>
		/// Reference constructor with no key. IdProjekt, IdTypprojektu and IdObchodnik stay 0.
		/// Popis, Cerpano, FirmName, IdReference, IdObchodniPripad, ObchodniPripadNazev,
		/// IdPrimarniSkupina, TerminZakazky and CerpanoNaklady are not set.
		/// </summary>
		public SepProjekthistorie(ISepTypprojektu sepTypprojektu, ISepProjekt sepProjekt, ISepObchodnik sepObchodnik, string nazev, decimal rozpocet, bool aktivni, DateTime zmeneno, string zmenil, NullableGuid idFirma)
		{
			_sepTypprojektu = sepTypprojektu;
			_sepProjekt = sepProjekt;
			_sepObchodnik = sepObchodnik;
			_nazev = nazev;
			_rozpocet = rozpocet;
			_aktivni = aktivni;
			_zmeneno = zmeneno;
			_zmenil = zmenil;
			_idFirma = idFirma;
		}
		
		/// <summary>
		/// Identical to the constructor above except that it also sets TerminZakazky.
		/// </summary>
		public SepProjekthistorie(ISepTypprojektu sepTypprojektu, ISepProjekt sepProjekt, ISepObchodnik sepObchodnik, string nazev, decimal rozpocet, bool aktivni, DateTime zmeneno, string zmenil, NullableGuid idFirma, NullableDateTime terminZakazky)
		{
			_sepTypprojektu = sepTypprojektu;
			_sepProjekt = sepProjekt;
			_sepObchodnik = sepObchodnik;
			_nazev = nazev;
			_rozpocet = rozpocet;
			_aktivni = aktivni;
			_zmeneno = zmeneno;
			_zmenil = zmenil;
			_idFirma = idFirma;
			_terminZakazky = terminZakazky;
		}
		
		public virtual int Id
		{
			// Casts the first element of the base class's PrimaryKey to int. There is no setter,
			// so the key comes only through the keyed constructor.
			get { return (int)base.PrimaryKey[0]; }
		}
		
		[MutatorAttribute()]  
		public virtual int IdProjekt
		{
			get { return _idProjekt; }
			set { _idProjekt = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdTypprojektu
		{
			get { return _idTypprojektu; }
			set { _idTypprojektu = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdObchodnik
		{
			get { return _idObchodnik; }
			set { _idObchodnik = value; }
		}

		[MutatorAttribute()]  
		public virtual string Nazev
		{
			get { return _nazev; }
			set { _nazev = value; }
		}

		[MutatorAttribute()]  
		public virtual string Popis
		{
			get { return _popis; }
			set { _popis = value; }
		}

		[MutatorAttribute()]  
		public virtual decimal Rozpocet
		{
			get { return _rozpocet; }
			set { _rozpocet = value; }
		}

		[MutatorAttribute()]  
		public virtual bool Aktivni
		{
			get { return _aktivni; }
			set { _aktivni = value; }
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
		public virtual NullableGuid IdFirma
		{
			get { return _idFirma; }
			set { _idFirma = value; }
		}

		/// <summary>
		/// Has no setter and, unlike CerpanoNaklady, no MutatorAttribute. Its value comes only from
		/// the keyed constructor and is 0 otherwise.
		/// </summary>
		public virtual decimal Cerpano
		{
			get { return _cerpano; }
		}

		[MutatorAttribute()]  
		public virtual string FirmName
		{
			get { return _firmname; }
			set { _firmname = value; }
		}

		/// <summary>
		/// Setting SepTypprojektu, SepProjekt or SepObchodnik leaves IdTypprojektu, IdProjekt and
		/// IdObchodnik untouched.
		/// </summary>
		[MutatorAttribute()]  
		public virtual ISepTypprojektu SepTypprojektu
		{
			get { return _sepTypprojektu; }
			set { _sepTypprojektu = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepProjekt SepProjekt
		{
			get { return _sepProjekt; }
			set { _sepProjekt = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepObchodnik SepObchodnik
		{
			get { return _sepObchodnik; }
			set { _sepObchodnik = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableInt32 IdReference
		{
			get { return _idReference; }
			set { _idReference = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableInt32 IdObchodniPripad
		{
			get { return _idObchodniPripad;}
			set { _idObchodniPripad = value; }
		}

		[MutatorAttribute()]  
		public virtual string ObchodniPripadNazev
		{
			get { return _ObchodniPripadNazev; }
			set { _ObchodniPripadNazev = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableInt32 IdPrimarniSkupina
		{
			get { return _idPrimarniSkupina; }
			set { _idPrimarniSkupina = value; }
		}

		[MutatorAttribute()]  
		public virtual NullableDateTime TerminZakazky
		{
			get { return _terminZakazky; }
			set { _terminZakazky = value; }
		}
		/// <summary>
		/// Carries MutatorAttribute but has only a getter, so, like Cerpano, it gets a value only
		/// from the keyed constructor.
		/// </summary>
		[MutatorAttribute()]
		public virtual decimal CerpanoNaklady
		{
			get { return _cerpanoNaklady; }
		}
	}
}
