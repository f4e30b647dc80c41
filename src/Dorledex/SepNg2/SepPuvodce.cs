using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepPuvodce.
	/// </summary>
	[Serializable]
	public class SepPuvodce : EditableObject, ISepPuvodce
	{
		/// <summary>
		/// The key is the two ids joined with a hyphen, e.g. keys 12 and 7 give "12-7", so neither
		/// part may itself contain a hyphen if the text is to be split back.
		/// </summary>
		private ISepUzivatelsep _sepUzivatelsep;
		private ISepChyba _sepChyba;
  
		/// <summary>
		/// The constructor of the SepPuvodce class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepPuvodce(int primaryKey, int primaryKey2)
			: base(primaryKey + "-" + primaryKey2)
		{
		}

		/// <summary>
		/// The constructor of the SepPuvodce class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepPuvodce(ISepUzivatelsep sepUzivatelsep, 
			ISepChyba sepChyba)
		{
			// A new instance keeps only the related objects; the composite key text is set only by
			// the database constructor.
			_sepUzivatelsep = sepUzivatelsep;
			_sepChyba = sepChyba;
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_uzivatelsep.id property. This property 
		/// is mapped to the PuvodceSep end of the OTO relation with the
		/// SepUzivatelsep object.
		/// </summary>
		[MutatorAttribute]
		public virtual ISepUzivatelsep SepUzivatelsep 
		{
			get
			{
				return _sepUzivatelsep;
			}
			set
			{
				_sepUzivatelsep = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_chyba.id property. This property 
		/// is mapped to the PuvodceChyba end of the OTO relation with the
		/// SepChyba object.
		/// </summary>
		[MutatorAttribute]
		public virtual ISepChyba SepChyba 
		{
			get
			{
				return _sepChyba;
			}
			set
			{
				_sepChyba = value;
			}
		}
	}
}
