/*
 * Holds a SepObchodnik record as a serializable EditableObject. It links to a SepUzivatelsep
 * either by int id, through the keyed constructor, or by object reference, through the other
 * constructor.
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
	public class SepObchodnik : EditableObject, ISepObchodnik, IEditable, ICreatable, IDeletable, IPersistable
	{
		private int _idUzivatelsep;
		private ISepUzivatelsep _sepUzivatelsep;

		public SepObchodnik(int primaryKey, int idUzivatelsep) : base(primaryKey)
		{
			_idUzivatelsep = idUzivatelsep;
		}

		/// <summary>
		/// IdUzivatelsep stays 0 here, and setting either property later never updates the other.
		/// </summary>
		public SepObchodnik(ISepUzivatelsep sepUzivatelsep) : base()
		{
			_sepUzivatelsep = sepUzivatelsep;
		}
		

		[MutatorAttribute()]  
		public virtual int IdUzivatelsep
		{
			get { return _idUzivatelsep; }
			set { _idUzivatelsep = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepUzivatelsep SepUzivatelsep
		{
			get { return _sepUzivatelsep; }
			set { _sepUzivatelsep = value; }
		}
	}
}
