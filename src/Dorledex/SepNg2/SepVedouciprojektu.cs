using System;

using Ojb.Net.Facade.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

using Dorledex.Core.Entities;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object class SepVedouciprojektu.
	/// </summary>
	[Serializable]
	public class SepVedouciprojektu : EditableObject, ISepVedouciprojektu
	{
		private int _idUzivatelsep;
		private ISepUzivatelsep _sepUzivatelsep;
  
		/// <summary>
		/// The constructor of the SepVedouciprojektu class. This constructor is
		/// used when retrieving an instance from a database.
		/// </summary>
		public SepVedouciprojektu(int primaryKey, int idUzivatelsep)
			: base(primaryKey)
		{
			// Only the user id is set on load; SepUzivatelsep stays null.
			_idUzivatelsep = idUzivatelsep;
		}


		/// <summary>
		/// The constructor of the SepVedouciprojektu class. This constructor is
		/// used when creating a new instance.
		/// </summary>
		public SepVedouciprojektu(ISepUzivatelsep sepUzivatelsep)			
		{
			// A new instance keeps the user object while IdUzivatelsep stays 0.
			_sepUzivatelsep = sepUzivatelsep;
		}


		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_vedouciprojektu.id property. This property 
		/// is mapped to the IdUzivatelsep attribute.
		/// </summary>
		[MutatorAttribute]
		public virtual int IdUzivatelsep 
		{
			get
			{
				return _idUzivatelsep;
			}
			set
			{
				_idUzivatelsep = value;
			}
		}
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_uzivatelsep.id property. This property 
		/// is mapped to the VedouciprojektuSep end of the OTO relation with the
		/// SepUzivatelsep object.
		/// </summary>
		[MutatorAttribute]
		public virtual ISepUzivatelsep SepUzivatelsep 
		{
			get
			{
				return _sepUzivatelsep;
			}
			set
			{
				_sepUzivatelsep = value;
			}
		}
	}
}
