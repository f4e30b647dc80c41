using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepStavuseku.
	/// </summary>
	[Serializable]
	public class SepStavuseku : EditableObject, ISepStavuseku
	{
		private string _stavuseku;
  
		/// <summary>
		/// The constructor of the SepStavuseku class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepStavuseku(int primaryKey, string stavuseku)
			: base(primaryKey)
		{
			// The database constructor fills only the name; the parameterless constructor leaves
			// it null for the broker to set.
			_stavuseku = stavuseku;
		}

		/// <summary>
		/// The constructor of the SepStavuseku class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepStavuseku(string stavuseku)			
		{
			// A new instance has no primary key yet, as no base key is passed.
			_stavuseku = stavuseku;
		}

		/// <summary>
		/// The constructor of the SepStavuseku class. This constructor is
		/// used when working with PersistenceBroker.
		/// </summary>
		public SepStavuseku():base()			
		{
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_stavuseku.stavuseku property. This property 
		/// is mapped to the Stavuseku attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string Stavuseku 
		{
			get
			{
				return _stavuseku;
			}
			set
			{
				_stavuseku = value;
			}
		}
	}
}
