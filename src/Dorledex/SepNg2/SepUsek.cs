using System;
using System.Collections;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepUsek.
	/// </summary>
	[Serializable]
	public class SepUsek : EditableObject, ISepUsek
	{
		private DateTime _vytvoreno;
		private decimal _cerpano;
		private string _vytvoril;
		/// <summary>
		/// The collections start empty rather than null, so callers can enumerate or add without a
		/// null check even before the broker fills them.
		/// </summary>
		private IList _allSepUsekhistorieInSepUsek = new ArrayList();
		private IList _allSepChybaInSepUsek = new ArrayList();
		private IList _allSepPovolenytyppraceInSepUsek = new ArrayList();
		private IList _allSepPovolenyuzivatelInSepUsek = new ArrayList();
		private IList _allSepProvedenapraceInSepUsek = new ArrayList();
  
		/// <summary>
		/// The constructor of the SepUsek class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepUsek(int primaryKey, DateTime vytvoreno, string vytvoril, 
			decimal cerpano)
			: base(primaryKey)
		{
			_vytvoreno = vytvoreno;
			_vytvoril = vytvoril;
			// Cerpano defaults to zero when the three-argument constructor is used.
			_cerpano = cerpano;
		}

		/// <summary>
		/// The constructor of the SepUsek class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepUsek(int primaryKey, DateTime vytvoreno, string vytvoril)
			: this (primaryKey, vytvoreno, vytvoril, default(decimal))
		{
		}


		/// <summary>
		/// The constructor of the SepUsek class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepUsek(DateTime vytvoreno, string vytvoril)			
		{
			// Cerpano stays zero on a new instance until it is set.
			_vytvoreno = vytvoreno;
			_vytvoril = vytvoril;
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usek.vytvoreno property. This property 
		/// is mapped to the Vytvoreno attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual DateTime Vytvoreno 
		{
			get
			{
				return _vytvoreno;
			}
			set
			{
				_vytvoreno = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usek.cerpano property. This property 
		/// is mapped to the Cerpano attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual decimal Cerpano 
		{
			get
			{
				return _cerpano;
			}
			set
			{
				_cerpano = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usek.vytvoril property. This property 
		/// is mapped to the Vytvoril attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string Vytvoril 
		{
			get
			{
				return _vytvoril;
			}
			set
			{
				_vytvoril = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// sepusekhistorie.idUsek property. This property 
		/// is mapped to the SepUsekInSepUsekhistorie end of the 0:N relation with the
		/// SepUsekhistorie object.
		/// </summary>
		[MutatorAttribute]
		public virtual IList AllSepUsekhistorieInSepUsek 
		{
			get
			{
				// There is no setter, so the list itself is never replaced; callers change its
				// contents in place, and changes show to every holder of the reference.
				return _allSepUsekhistorieInSepUsek;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_chyba.idUsek property. This property 
		/// is mapped to the SepUsekInSepChyba end of the 0:N relation with the
		/// SepChyba object.
		/// </summary>
		[MutatorAttribute]
		public virtual IList AllSepChybaInSepUsek 
		{
			get
			{
				// Like the other collections, this list is only ever modified in place, never
				// replaced.
				return _allSepChybaInSepUsek;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_povolenytypprace collection. This property 
		/// is mapped to the SepUsekInSepPovolenytypprace end of the 0:N relation with the
		/// SepPovolenytypprace object.
		/// </summary>
		[MutatorAttribute]
		public virtual IList AllSepPovolenytyppraceInSepUsek 
		{
			get
			{
				return _allSepPovolenytyppraceInSepUsek;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_povolenyuzivatel collection. This property 
		/// is mapped to the SepUsekInSepPovolenyuzivatel end of the 0:N relation with the
		/// SepPovolenyuzivatel object.
		/// </summary>
		[MutatorAttribute]
		public virtual IList AllSepPovolenyuzivatelInSepUsek 
		{
			get
			{
				return _allSepPovolenyuzivatelInSepUsek;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_provedenaprace collection. This property 
		/// is mapped to the SepUsekInSepProvedenaprace end of the 0:N relation with the
		/// SepProvedenaprace object.
		/// </summary>
		[MutatorAttribute]
		public virtual IList AllSepProvedenapraceInSepUsek 
		{
			get
			{
				return _allSepProvedenapraceInSepUsek;
			}
		}
	}
}
