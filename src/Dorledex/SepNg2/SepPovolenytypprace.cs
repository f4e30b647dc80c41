/*
 * Holds a SepPovolenytypprace link between a SepTypprace and a SepUsek as a serializable
 * EditableObject. Its key is text built from two ints.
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
	public class SepPovolenytypprace : EditableObject, ISepPovolenytypprace, IEditable, ICreatable, IDeletable, IPersistable
	{
		private ISepTypprace _sepTypprace;
		private int _primaryKey2;
		private ISepUsek _sepUsek;

		/// <summary>
		/// Builds the key as a string joined with a dash, so 5 and 12 give "5-12". No field is set,
		/// so both references stay null.
		/// </summary>
		public SepPovolenytypprace(int primaryKey, int primaryKey2) : base(primaryKey+"-"+primaryKey2)
		{
		}
		public SepPovolenytypprace() 
		{
		}

		/// <summary>
		/// Assigns the fields directly and bypasses the SepTypprace setter, so _primaryKey2 stays
		/// 0.
		/// </summary>
		public SepPovolenytypprace(ISepTypprace sepTypprace, ISepUsek sepUsek) : base()
		{
			_sepTypprace = sepTypprace;
			_sepUsek = sepUsek;
		}
		

		[MutatorAttribute()]  
		public virtual ISepTypprace SepTypprace
		{
			get { return _sepTypprace; }
			set { 
				_sepTypprace = value; 
				// The cast needs a non-null value whose runtime type is the concrete SepTypprace,
				// otherwise this line or the next throws. Because _sepTypprace is assigned first,
				// it keeps the new value even then.
				SepTypprace v = (SepTypprace)value; 
				_primaryKey2 = (int)v.PrimaryKey[0]; 
			}
		}

		[MutatorAttribute()]  
		public virtual ISepUsek SepUsek
		{
			get { return _sepUsek; }
			set { _sepUsek = value; }
		}
	}
}
