namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Money S3 address keys of a contact: a multi-choice list of the field's look-up items.
	/// </summary>
	public class ReportDefinitionAddressKeysControl : ReportDefinitionListBoxExControl
	{
	}
}
