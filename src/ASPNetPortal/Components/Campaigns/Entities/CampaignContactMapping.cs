namespace ASPNetPortal.Components.Campaigns.Entities {
	/// <summary>
	/// How the columns of a source (report, imported list, Dependencies temp table) fill the
	/// contact fields of a campaign: for each field a source column name (Is…MappedToField true)
	/// or a fixed text (false); an empty value leaves the field NULL.
	/// </summary>
	public class CampaignContactMapping {
		public string Name, Street, City, Country, ICO, DIC, ZIPCode, TitleBefore, TitleAfter, FirstName, LastName, Sex,
			Phone, MobilePhone, Fax, Email, ClientNote, CampaignNote, Source, SystemId;
		public bool IsNameMappedToField, IsStreetMappedToField, IsCityMappedToField, IsCountryMappedToField, IsICOMappedToField,
			IsDICMappedToField, IsZIPCodeMappedToField, IsTitleBeforeMappedToField, IsTitleAfterMappedToField,
			IsFirstNameMappedToField, IsLastNameMappedToField, IsSexMappedToField, IsPhoneMappedToField,
			IsMobilePhoneMappedToField, IsFaxMappedToField, IsEmailMappedToField, IsClientNoteMappedToField,
			IsCampaignNoteMappedToField, IsSourceMappedToField, IsSystemIdMappedToField;
	}
}
