/*
 * Holds a SepPozadavek record as a serializable EditableObject tying a SepEtapa to a
 * SepUzivatelbt. Each relation is kept both as an int id and as a reference.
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
	public class SepPozadavek : EditableObject, ISepPozadavek, IEditable, ICreatable, IDeletable, IPersistable
	{
		private int _idEtapa;
		private int _idUzivatelbt;
		private ISepEtapa _sepEtapa;
		private ISepUzivatelbt _sepUzivatelbt;

		/// <summary>
		/// Keyed constructor fills only the two ids; SepEtapa and SepUzivatelbt stay null.
		/// </summary>
		public SepPozadavek(int primaryKey, int idEtapa, int idUzivatelbt) : base(primaryKey)
		{
			_idEtapa = idEtapa;
			_idUzivatelbt = idUzivatelbt;
		}

		/// <summary>
		/// Fills only the references, so IdEtapa and IdUzivatelbt stay 0. No setter copies a value
		/// between an id and its reference.
		/// </summary>
		public SepPozadavek(ISepEtapa sepEtapa, ISepUzivatelbt sepUzivatelbt) : base()
		{
			_sepEtapa = sepEtapa;
			_sepUzivatelbt = sepUzivatelbt;
		}
		

		[MutatorAttribute()]  
		public virtual int IdEtapa
		{
			get { return _idEtapa; }
			set { _idEtapa = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdUzivatelbt
		{
			get { return _idUzivatelbt; }
			set { _idUzivatelbt = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepEtapa SepEtapa
		{
			get { return _sepEtapa; }
			set { _sepEtapa = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepUzivatelbt SepUzivatelbt
		{
			get { return _sepUzivatelbt; }
			set { _sepUzivatelbt = value; }
		}
	}
}
