using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepUzivatelsep.
	/// </summary>
	[Serializable]
	public class SepUzivatelsep : EditableObject, ISepUzivatelsep
	{
		private string _uzivatelskeJmeno;
		private string _uzivatelskeJmenoFull;
		private NullableInt32 _idHodinovasazba;
		private ISepHodinovasazba _sepHodinovasazba;
		private int _pocetPovolenychDniZpet;
		private string _interniEmail;
  
		/// <summary>
		/// The constructor of the SepUzivatelsep class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepUzivatelsep(int primaryKey, string uzivatelskeJmeno, 
			NullableInt32 idHodinovasazba, int pocetPovolenychDniZpet,
			string interniEmail, string uzivatelskeJmenoFull)
			: base(primaryKey)
		{
			// UzivatelskeJmenoFull is set last here but has no setter in the parameterless path;
			// the broker must fill it through the property.
			_uzivatelskeJmeno = uzivatelskeJmeno;
			// Null in this field means no hourly rate is linked, which is why a nullable int is
			// used rather than int.
			_idHodinovasazba = idHodinovasazba;
			// Counts days back from today within which entries may still be dated, e.g. 3 allows a
			// date three days ago.
			_pocetPovolenychDniZpet = pocetPovolenychDniZpet;
			_interniEmail = interniEmail;
			// The short and full usernames are stored separately and never derived from each other
			// here.
			_uzivatelskeJmenoFull = uzivatelskeJmenoFull;
		}

		/// <summary>
		/// The constructor of the SepUzivatelsep class. This constructor is
		/// used when working with PersistenceBroker.
		/// </summary>
		public SepUzivatelsep():base()			
		{
		}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_uzivatelsep.pocetPovolenychDniZpet property. This property 
		/// is mapped to the PocetPovolenychDniZpet attribute.
		/// </summary>
		/// <remarks>
		/// Amount of days how far a problem can be moved to past (created).
		/// </remarks>
		[MutatorAttribute]
		public virtual int PocetPovolenychDniZpet 
		{
			get
			{
				return _pocetPovolenychDniZpet;
			}
			set
			{
				_pocetPovolenychDniZpet = value;
			}
		}

		/// <summary>
		/// Username, e.g. "jdoe" for jdoe@company.example
		/// </summary>
		[MutatorAttribute]
		public virtual string UzivatelskeJmeno
		{
			get
			{
				return _uzivatelskeJmeno;
			}
			set
			{
				_uzivatelskeJmeno = value;
			}
		}

		/// <summary>
		/// Username, e.g. "jdoe@company.example"
		/// </summary>
		[MutatorAttribute]
		public virtual string UzivatelskeJmenoFull
		{
			get
			{
				return _uzivatelskeJmenoFull;
			}
			set
			{
				_uzivatelskeJmenoFull = value;
			}
		}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_uzivatelsep.idHodinovasazba property. This property 
		/// is mapped to the IdHodinovasazba attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual NullableInt32 IdHodinovasazba 
		{
			get
			{
				return _idHodinovasazba;
			}
			set
			{
				_idHodinovasazba = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_hodinovasazba.id property. This property 
		/// is mapped to the UzivatelsepIdHodinovasazba end of the oO relation with the
		/// SepHodinovasazba object.
		/// </summary>
		[MutatorAttribute]
		public virtual ISepHodinovasazba SepHodinovasazba 
		{
			get
			{
				// Setting this object does not change IdHodinovasazba, and the two may differ
				// until saved.
				return _sepHodinovasazba;
			}
			set
			{
				_sepHodinovasazba = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// SepUzivatelsep.interniEmail property. This property 
		/// is mapped to the InterniEmail attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string InterniEmail 
		{
			get
			{
				return _interniEmail;
			}
			set
			{
				_interniEmail = value;
			}
		}
	}
}
