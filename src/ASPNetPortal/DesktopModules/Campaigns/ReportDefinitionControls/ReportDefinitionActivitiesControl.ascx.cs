namespace ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls
{
	/// <summary>
	/// Money S3 activities of a contact: a multi-choice list of the field's look-up items.
	/// </summary>
	public class ReportDefinitionActivitiesControl : ReportDefinitionListBoxExControl
	{
	}
}
