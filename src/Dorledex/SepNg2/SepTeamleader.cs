using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepTeamleader.
	/// </summary>
	[Serializable]
	public class SepTeamleader : EditableObject, ISepTeamleader
	{
		private int _idUzivatelsep;
		private ISepUzivatelsep _sepUzivatelsep;
  
		/// <summary>
		/// The constructor of the SepTeamleader class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepTeamleader(int primaryKey, int idUzivatelsep)
			: base(primaryKey)
		{
			// The database constructor sets only the user id and leaves SepUzivatelsep null, so
			// code reading a loaded instance cannot rely on the object reference.
			_idUzivatelsep = idUzivatelsep;
		}


		/// <summary>
		/// The constructor of the SepTeamleader class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepTeamleader(ISepUzivatelsep sepUzivatelsep)			
		{
			// A new instance holds the user object, while IdUzivatelsep stays 0 until set.
			_sepUzivatelsep = sepUzivatelsep;
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_teamleader.id property. This property 
		/// is mapped to the IdUzivatelsep attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual int IdUzivatelsep 
		{
			get
			{
				return _idUzivatelsep;
			}
			set
			{
				_idUzivatelsep = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_uzivatelsep.id property. This property 
		/// is mapped to the TeamleaderSep end of the OTO relation with the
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
