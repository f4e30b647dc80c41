using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepUzivatelbt.
	/// </summary>
	[Serializable]
	public class SepUzivatelbt : EditableObject, ISepUzivatelbt
	{
  
		/// <summary>
		/// The constructor of the SepUzivatelbt class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepUzivatelbt(int primaryKey)
			: base(primaryKey)
		{
		}

		/// <summary>
		/// The constructor of the SepUzivatelbt class. This constructor is
		/// used when working with PersistenceBroker.
		/// </summary>
		public SepUzivatelbt():base()			
		{
		}

	}
}
