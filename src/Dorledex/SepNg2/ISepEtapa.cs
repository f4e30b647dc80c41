using System;

using Ojb.Net.Framework.Po;
using Ojb.Net.Facade.Persist;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object interface ISepEtapa.
	/// </summary>
	public interface ISepEtapa : IEditable, ICreatable, IDeletable, IPersistable
	{
		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapa.vytvoreno property. This property 
		/// is mapped to the Vytvoreno attribute.
		/// </summary>
		[MutatorAttribute]
		System.DateTime Vytvoreno {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapa.vytvoril property. This property 
		/// is mapped to the Vytvoril attribute.
		/// </summary>
		[MutatorAttribute]
		string Vytvoril {get;set;}
	}
}
