using Ojb.Net.Framework.Po;
using Ojb.Net.Facade.Persist;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object interface ISepChyba.
	/// </summary>
	public interface ISepChyba : IEditable, ICreatable, IDeletable, IPersistable
	{
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_chyba.idUsek property. This property 
		/// is mapped to the IdUsek attribute.
		/// </summary>
		[MutatorAttribute]
		int IdUsek {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_chyba.idUzivatelbt property. This property 
		/// is mapped to the IdUzivatelbt attribute.
		/// </summary>
		[MutatorAttribute]
		int IdUzivatelbt {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_usek.id property. This property 
		/// is mapped to the ChybaUsek end of the OTO relation with the
		/// SepUsek object.
		/// </summary>
		[MutatorAttribute]
		ISepUsek SepUsek {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_chyba.id property. This property 
		/// is mapped to the ChybaUzivatelbt NotOwned end of the ON relation with the
		/// SepUzivatelbt object.
		/// </summary>
		[MutatorAttribute]
		ISepUzivatelbt SepUzivatelbt {get;set;}
	}
}
