/*
 * Holds a SepPovolenyuzivatel link between a SepUsek and a SepUzivatelsep as a serializable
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
	public class SepPovolenyuzivatel : EditableObject, ISepPovolenyuzivatel, IEditable, ICreatable, IDeletable, IPersistable
	{
		private ISepUsek _sepUsek;
		private ISepUzivatelsep _sepUzivatelsep;
		private int _primaryKey2;

		/// <summary>
		/// Joins the two ints with a dash, so 3 and 8 give the key "3-8". Both references stay null
		/// and _primaryKey2 stays 0.
		/// </summary>
		public SepPovolenyuzivatel(int primaryKey, int primaryKey2) : base(primaryKey + "-" + primaryKey2)
		{
		}
		public SepPovolenyuzivatel(ISepUsek sepUsek, ISepUzivatelsep sepUzivatelsep) : base()
		{
			_sepUsek = sepUsek;
			_sepUzivatelsep = sepUzivatelsep;
		}
		
		

		[MutatorAttribute()]  
		public virtual ISepUsek SepUsek
		{
			get { return _sepUsek; }
			set { _sepUsek = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepUzivatelsep SepUzivatelsep
		{
			get { return _sepUzivatelsep; }
			set { 
				// Casts before assigning, so a null value, or one not of the concrete
				// SepUzivatelsep type, throws and leaves the old reference in place. On success
				// the first element of its PrimaryKey is copied to _primaryKey2.
				SepUzivatelsep v = (SepUzivatelsep)value; 
				_primaryKey2 = (int)v.PrimaryKey[0]; 
				_sepUzivatelsep = value; 
			}
		}
	}
}
