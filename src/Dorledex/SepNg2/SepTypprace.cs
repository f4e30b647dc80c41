using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepTypprace.
	/// </summary>
	[Serializable]
	public class SepTypprace : EditableObject, ISepTypprace
	{
		private string _typprace;
  
		/// <summary>
		/// The constructor of the SepTypprace class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepTypprace(int primaryKey, string typprace)
			: base(primaryKey)
		{
			// The parameterless constructor leaves this null for the broker to fill.
			_typprace = typprace;
		}

		/// <summary>
		/// The constructor of the SepTypprace class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepTypprace(string typprace)			
		{
			// A new instance has no primary key, as no base key is passed.
			_typprace = typprace;
		}

		/// <summary>
		/// The constructor of the SepTypprace class. This constructor is
		/// used when working with PersistenceBroker.
		/// </summary>
		public SepTypprace():base()			
		{
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_typprace.typprace property. This property 
		/// is mapped to the Typprace attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string Typprace 
		{
			get
			{
				return _typprace;
			}
			set
			{
				_typprace = value;
			}
		}
	}
}
