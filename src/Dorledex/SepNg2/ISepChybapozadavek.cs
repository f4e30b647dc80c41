using Ojb.Net.Framework.Po;
using Ojb.Net.Facade.Persist;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object interface ISepChybapozadavek.
	/// </summary>
	public interface ISepChybapozadavek : IEditable, ICreatable, IDeletable, IPersistable
	{
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_pozadavek.id property. This property 
		/// is mapped to the ChybapozadavekPozadavek end of the mN relation with the
		/// SepPozadavek object.
		/// </summary>
		[MutatorAttribute]
		ISepPozadavek SepPozadavek {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_chyba.id property. This property 
		/// is mapped to the ChybapozadavekChyba end of the mN relation with the
		/// SepChyba object.
		/// </summary>
		[MutatorAttribute]
		ISepChyba SepChyba {get;set;}
	}
}
