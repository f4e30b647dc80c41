using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepUsekhistorie.
	/// </summary>
	[Serializable]
	public class SepUsekhistorie : EditableObject, ISepUsekhistorie
	{
		private int _idUsek;
		private int _idEtapa;
		private int _idStavuseku;
		private int _idTeamleader;
		private string _nazev;
		private DateTime _termin;
		private decimal _rozpocet;
		private DateTime _zmeneno;
		private string _zmenil;
		private bool _aktivni;
		private ISepStavuseku _sepStavuseku;
		private ISepTeamleader _sepTeamleader;
		private ISepUsek _sepUsek;
		private ISepEtapa _sepEtapa;
		private decimal _cerpano;
  
		/// <summary>
		/// The constructor of the SepUsekhistorie class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepUsekhistorie(int primaryKey, int idUsek, int idEtapa, 
			int idStavuseku, int idTeamleader, string nazev, DateTime termin, 
			decimal rozpocet, DateTime zmeneno, string zmenil, bool aktivni, 
			decimal cerpano)
			: base(primaryKey)
		{
			// A loaded record holds the related ids, while the related object fields stay null, so
			// code must not assume the objects are present after loading.
			_idUsek = idUsek;
			_idEtapa = idEtapa;
			_idStavuseku = idStavuseku;
			_idTeamleader = idTeamleader;
			_nazev = nazev;
			_termin = termin;
			_rozpocet = rozpocet;
			_zmeneno = zmeneno;
			_zmenil = zmenil;
			_aktivni = aktivni;
			// Cerpano is read only on load; the creating constructor never sets it, so a new
			// record starts with zero spent.
			_cerpano = cerpano;
		}


		/// <summary>
		/// The constructor of the SepUsekhistorie class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepUsekhistorie(ISepStavuseku sepStavuseku, ISepTeamleader sepTeamleader, 
			ISepUsek sepUsek, ISepEtapa sepEtapa, string nazev, DateTime termin, 
			decimal rozpocet, DateTime zmeneno, string zmenil, bool aktivni)			
		{
			// A new record holds the related objects, and the Id fields stay 0 until set, so the
			// ids and the objects are not kept in step by this class.
			_sepStavuseku = sepStavuseku;
			_sepTeamleader = sepTeamleader;
			_sepUsek = sepUsek;
			_sepEtapa = sepEtapa;
			_nazev = nazev;
			_termin = termin;
			_rozpocet = rozpocet;
			_zmeneno = zmeneno;
			_zmenil = zmenil;
			_aktivni = aktivni;
		}

		/// <summary>
		/// The constructor of the SepUsekhistorie class. This constructor is
		/// used when working with PersistenceBroker.
		/// </summary>
		public SepUsekhistorie():base()			
		{
		}


		/// <summary>
		/// This property is accessor for the primary key (id).
		/// </summary>
		public virtual int Id 
		{
			get
			{
				// Reads the first key part as an int; this throws if the key is absent or not an
				// int, as on a new record before saving.
				return (int)PrimaryKey[0];
			}
		}

		
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.id_usek property. This property 
		/// is mapped to the IdUsek attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual int IdUsek 
		{
			get
			{
				return _idUsek;
			}
			set
			{
				_idUsek = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.id_etapa property. This property 
		/// is mapped to the IdEtapa attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual int IdEtapa 
		{
			get
			{
				return _idEtapa;
			}
			set
			{
				_idEtapa = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.id_stavuseku property. This property 
		/// is mapped to the IdStavuseku attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual int IdStavuseku 
		{
			get
			{
				return _idStavuseku;
			}
			set
			{
				_idStavuseku = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.id_teamleader property. This property 
		/// is mapped to the IdTeamleader attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual int IdTeamleader 
		{
			get
			{
				return _idTeamleader;
			}
			set
			{
				_idTeamleader = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.nazev property. This property 
		/// is mapped to the Nazev attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string Nazev 
		{
			get
			{
				return _nazev;
			}
			set
			{
				_nazev = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.termin property. This property 
		/// is mapped to the Termin attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual DateTime Termin 
		{
			get
			{
				return _termin;
			}
			set
			{
				_termin = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.rozpocet property. This property 
		/// is mapped to the Rozpocet attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual decimal Rozpocet 
		{
			get
			{
				return _rozpocet;
			}
			set
			{
				_rozpocet = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.cerpano property. This property 
		/// is mapped to the Cerpano attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual decimal Cerpano 
		{
			get
			{
				return _cerpano;
			}
			set
			{
				_cerpano = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.zmeneno property. This property 
		/// is mapped to the Zmeneno attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual DateTime Zmeneno 
		{
			get
			{
				return _zmeneno;
			}
			set
			{
				_zmeneno = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.zmenil property. This property 
		/// is mapped to the Zmenil attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string Zmenil 
		{
			get
			{
				return _zmenil;
			}
			set
			{
				_zmenil = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usekhistorie.aktivni property. This property 
		/// is mapped to the Aktivni attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual bool Aktivni 
		{
			get
			{
				return _aktivni;
			}
			set
			{
				// Aktivni is stored per record, so several history records of one slot may each
				// carry their own flag.
				_aktivni = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_stavuseku.id property. This property 
		/// is mapped to the Stavuseku NotOwned end of the ON relation with the
		/// SepStavuseku object.
		/// </summary>
		[MutatorAttribute]
		public virtual ISepStavuseku SepStavuseku 
		{
			get
			{
				return _sepStavuseku;
			}
			set
			{
				_sepStavuseku = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_teamleader.id property. This property 
		/// is mapped to the Teamleader NotOwned end of the ON relation with the
		/// SepTeamleader object.
		/// </summary>
		[MutatorAttribute]
		public virtual ISepTeamleader SepTeamleader 
		{
			get
			{
				return _sepTeamleader;
			}
			set
			{
				_sepTeamleader = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usek.id property. This property 
		/// is mapped to the SepUsekInSepUsekhistorie end of the mN relation with the
		/// SepUsek object.
		/// </summary>
		[MutatorAttribute]
		public virtual ISepUsek SepUsek 
		{
			get
			{
				return _sepUsek;
			}
			set
			{
				// Setting the object does not update IdUsek, nor the reverse; callers must keep
				// both consistent.
				_sepUsek = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapa.id property. This property 
		/// is mapped to the EtapaInSepUsekhistorie end of the ON relation with the
		/// SepEtapa object.
		/// </summary>
		[MutatorAttribute]
		public virtual ISepEtapa SepEtapa 
		{
			get
			{
				return _sepEtapa;
			}
			set
			{
				_sepEtapa = value;
			}
		}
	}
}
