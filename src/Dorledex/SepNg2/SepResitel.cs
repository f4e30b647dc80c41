using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepResitel.
	/// </summary>
	[Serializable]
	public class SepResitel : EditableObject, ISepResitel
	{
		/// <summary>
		/// The key text is the two ids joined with a hyphen, e.g. 12 and 7 give "12-7", so the
		/// order of the two values matters.
		/// </summary>
		private ISepChyba _sepChyba;
		private ISepUzivatelsep _sepUzivatelsep;
  
		/// <summary>
		/// The constructor of the SepResitel class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepResitel(int primaryKey, int primaryKey2)
			: base(primaryKey + "-" + primaryKey2)
		{
		}

		/// <summary>
		/// The constructor of the SepResitel class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepResitel(ISepChyba sepChyba, ISepUzivatelsep sepUzivatelsep)
		{
			// A new instance holds only the related objects; the composite key text comes only
			// from the database constructor.
			_sepChyba = sepChyba;
			_sepUzivatelsep = sepUzivatelsep;
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_chyba.id property. This property 
		/// is mapped to the ResitelChyba end of the OTO relation with the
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
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_uzivatelsep.id property. This property 
		/// is mapped to the ResitelSep end of the OTO relation with the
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
	}
}
