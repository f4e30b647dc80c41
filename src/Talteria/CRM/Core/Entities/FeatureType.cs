namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// Values are implicit and count up from Permissions = 1, so inserting or reordering members
	/// shifts every later number; add new features at the end if values are stored.
	/// </summary>
	public enum FeatureType
	{
		// Specifies rights.
		Permissions = 1,

		// Specifies, if reports from Reporting Service should be visible.
		ShowReportServerReports,

		// Specifies, how many user-defined column should be shown in user-defined edit window.
		UserFieldColumnsCount,

		// Gets the information about custom language for this user.
		CustomCultureByUser,

		/// <summary>
		/// Implicitly numbered like the rest, so this value depends on its position.
		/// </summary>
		CallCentreTypeActivityFromLead,

		ShowPromoActions,

		// Dialog is shown after import of Galrivia.
		ImportGalrivia,

		SEP_ShowFinishDateInProject,

		SEP_ShowProjectIDOnLists,

		SEP_AddExternalCostsToUsedMoney,
        	
		SEP_CreateTaskForAssignedUserInSlot,
        	
		IsCTICallerEnabled,
		ShowWarningWhenNotBrowsingWithIE,
		IsBusinessOpportunityQualityDefaultItemSet,
		SEP_ProjectsOrderByColumn,
		SEP_StageReferenceCheck,


        /// <summary>
        /// Task created in BO Stage 99 comes checked
        /// </summary>
        IsBOPhase99CreateTaskBoxChecked,

        /// <summary>
        /// Jubilee interval
        /// </summary>
        JubileeInterval,

        /// <summary>
        /// Members past here keep their numbers only while nothing is inserted above them.
        /// </summary>
        STOCK_ProviderHeader,

        STOCK_activityType,

        ActivityTypes,
        BusinessOpportunities,
        BusinessOpportunityReasons,
        CTI,
        CTICaller
	}
}
