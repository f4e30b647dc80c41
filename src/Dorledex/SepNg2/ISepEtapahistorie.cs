using System;

using Ojb.Net.Framework.Po;
using Ojb.Net.Facade.NullableTypes;
using Ojb.Net.Facade.Persist;

namespace Dorledex.SepNg2
{
	/// <summary>
	/// Domain object interface ISepEtapahistorie.
	/// </summary>
	public interface ISepEtapahistorie : IEditable, ICreatable, IDeletable, IPersistable
	{
		/// <summary>
		/// This property is accessor for the primary key (id).
		/// </summary>
		int Id {get;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.idEtapa property. This property 
		/// is mapped to the IdEtapa attribute.
		/// </summary>
		[MutatorAttribute]
		int IdEtapa {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.idProjekt property. This property 
		/// is mapped to the IdProjekt attribute.
		/// </summary>
		[MutatorAttribute]
		int IdProjekt {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.idStavetapy property. This property 
		/// is mapped to the IdStavetapy attribute.
		/// </summary>
		[MutatorAttribute]
		int IdStavetapy {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.idVedouciprojektu property. This property 
		/// is mapped to the IdVedouciprojektu attribute.
		/// </summary>
		[MutatorAttribute]
		int IdVedouciprojektu {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.nazev property. This property 
		/// is mapped to the Nazev attribute.
		/// </summary>
		[MutatorAttribute]
		string Nazev {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.termin property. This property 
		/// is mapped to the Termin attribute.
		/// </summary>
		[MutatorAttribute]
		DateTime Termin {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.rozpocet property. This property 
		/// is mapped to the Rozpocet attribute.
		/// </summary>
		[MutatorAttribute]
		decimal Rozpocet {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.externinaklady property. This property 
		/// is mapped to the Externinaklady attribute.
		/// </summary>
		[MutatorAttribute]
		NullableDecimal Externinaklady {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.zmeneno property. This property 
		/// is mapped to the Zmeneno attribute.
		/// </summary>
		[MutatorAttribute]
		DateTime Zmeneno {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.zmenil property. This property 
		/// is mapped to the Zmenil attribute.
		/// </summary>
		[MutatorAttribute]
		string Zmenil {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.aktivni property. This property 
		/// is mapped to the Aktivni attribute.
		/// </summary>
		[MutatorAttribute]
		bool Aktivni {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapahistorie.idFirma property. This property 
		/// is mapped to the IdFirma attribute.
		/// </summary>
		[MutatorAttribute]
		NullableGuid IdFirma {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapa.id property. This property 
		/// is mapped to the EtapaInSepEtapahistorie NotOwned end of the ON relation with the
		/// SepEtapa object.
		/// </summary>
		[MutatorAttribute]
		ISepEtapa SepEtapa {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_vedouciprojektu.id property. This property 
		/// is mapped to the VedouciProjInSepEtapahistorie end of the ON relation with the
		/// SepVedouciprojektu object.
		/// </summary>
		[MutatorAttribute]
		ISepVedouciprojektu SepVedouciprojektu {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_stavetapy.id property. This property 
		/// is mapped to the Stavetapy NotOwned end of the ON relation with the
		/// SepStavetapy object.
		/// </summary>
		[MutatorAttribute]
		ISepStavetapy SepStavetapy {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_projekt.id property. This property 
		/// is mapped to the ProjektInSepEtapahistorie end of the mN relation with the
		/// SepProjekt object.
		/// </summary>
		[MutatorAttribute]
		ISepProjekt SepProjekt {get;set;}

		/// <summary>
		/// This property is mutator for the 
		/// dorledex0_sep_etapa.idReference property. This property 
		/// is mapped to the IdReference attribute.
		/// </summary>
		[MutatorAttribute]
		NullableInt32 IdReference {get;set;}
	}
}
