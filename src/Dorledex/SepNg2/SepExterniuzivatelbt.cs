/*
 * Holds one SepExterniuzivatelbt record as a serializable EditableObject. Its fields are
 * IdKontaktniosoba, IdUzivatelbt and the matching SepUzivatelbt reference, each with a get/set
 * property marked with MutatorAttribute. The keyed constructor fills the two id values and the
 * other fills only the reference; there is no parameterless constructor.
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
	public class SepExterniuzivatelbt : EditableObject, ISepExterniuzivatelbt, IEditable, ICreatable, IDeletable, IPersistable
	{
		private NullableInt32 _idKontaktniosoba;
		private int _idUzivatelbt;
		private ISepUzivatelbt _sepUzivatelbt;

		public SepExterniuzivatelbt(int primaryKey, NullableInt32 idKontaktniosoba, int idUzivatelbt) : base(primaryKey)
		{
			_idKontaktniosoba = idKontaktniosoba;
			_idUzivatelbt = idUzivatelbt;
		}

		/// <summary>
		/// IdUzivatelbt stays 0 here and IdKontaktniosoba keeps its default; only the reference is
		/// stored.
		/// </summary>
		public SepExterniuzivatelbt(ISepUzivatelbt sepUzivatelbt) : base()
		{
			_sepUzivatelbt = sepUzivatelbt;
		}
		

		[MutatorAttribute()]  
		public virtual NullableInt32 IdKontaktniosoba
		{
			get { return _idKontaktniosoba; }
			set { _idKontaktniosoba = value; }
		}

		[MutatorAttribute()]  
		public virtual int IdUzivatelbt
		{
			get { return _idUzivatelbt; }
			set { _idUzivatelbt = value; }
		}

		[MutatorAttribute()]  
		public virtual ISepUzivatelbt SepUzivatelbt
		{
			get { return _sepUzivatelbt; }
			set { _sepUzivatelbt = value; }
		}
	}
}
