/*
 * Holds a single decimal Sazba as a serializable EditableObject. Both constructors set it and
 * differ only in whether a primary key is passed to the base class.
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
	public class SepHodinovasazba : EditableObject, ISepHodinovasazba, IEditable, ICreatable, IDeletable, IPersistable
	{
		private decimal _sazba;

		public SepHodinovasazba(int primaryKey, decimal sazba) : base(primaryKey)
		{
			_sazba = sazba;
		}

		public SepHodinovasazba(decimal sazba) : base()
		{
			_sazba = sazba;
		}
		

		[MutatorAttribute()]  
		public virtual decimal Sazba
		{
			get { return _sazba; }
			set { _sazba = value; }
		}
	}
}
