using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepTypprojektu.
	/// </summary>
	[Serializable]
	public class SepTypprojektu : EditableObject, ISepTypprojektu
	{
		private string _typprojektu;
		private string _popis;
  
		/// <summary>
		/// The constructor of the SepTypprojektu class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepTypprojektu(int primaryKey, string typprojektu, string popis)
			: base(primaryKey)
		{
			// Popis is optional; a new instance leaves it null.
			_typprojektu = typprojektu;
			_popis = popis;
		}


		/// <summary>
		/// The constructor of the SepTypprojektu class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepTypprojektu(string typprojektu)			
		{
			// Only the name is set; Popis stays null until assigned.
			_typprojektu = typprojektu;
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_typprojektu.typprojektu property. This property 
		/// is mapped to the Typprojektu attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual string Typprojektu 
		{
			get
			{
				return _typprojektu;
			}
			set
			{
				_typprojektu = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_typprojektu.popis property. This property 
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
