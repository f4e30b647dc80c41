using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepStavetapy.
	/// </summary>
	[Serializable]
	public class SepStavetapy : EditableObject, ISepStavetapy
	{
		private string _stavetapy;
		private string _popis;
  
		/// <summary>
		/// The constructor of the SepStavetapy class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepStavetapy(int primaryKey, string stavetapy, string popis)
			: base(primaryKey)
		{
			// Popis may be null here, since the two-argument constructor passes null for it.
			_stavetapy = stavetapy;
			_popis = popis;
		}

		/// <summary>
		/// The constructor of the SepStavetapy class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepStavetapy(int primaryKey, string stavetapy)
			: this (primaryKey, stavetapy, (string) null)
		{
		}


		/// <summary>
		/// The constructor of the SepStavetapy class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepStavetapy(string stavetapy)			
		{
			// Popis stays null on a new instance until set, so readers of it must accept null.
			_stavetapy = stavetapy;
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_stavetapy.stavetapy property. This property 
		/// is mapped to the Stavetapy attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string Stavetapy 
		{
			get
			{
				return _stavetapy;
			}
			set
			{
				_stavetapy = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_stavetapy.popis property. This property 
		/// is mapped to the Popis attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string Popis 
		{
			get
			{
				return _popis;
			}
			set
			{
				_popis = value;
			}
		}
	}
}
