namespace ExportService
{
	/// <summary>
	/// A step of the export reported to the host: which part (CRM side, Money S3 program, the
	/// firms' summary), what happened, and a text.
	/// </summary>
	public class ProcessInfo
	{
		public enum EntityTypes { enERP, enMoney, enSummaryForExport }
		public enum InfoTypes { itTitle, itProgress, itText, itEnd, itError }

		public EntityTypes EntityType;
		public InfoTypes InfoType;
		public string Message;
		public int Done;

		public ProcessInfo(EntityTypes entityType, InfoTypes infoType) : this(entityType, infoType, string.Empty)
		{
		}

		public ProcessInfo(EntityTypes entityType, InfoTypes infoType, string message)
		{
			EntityType = entityType;
			InfoType = infoType;
			Message = message;
		}

		/// <summary>
		/// Progress of a list: the percentage done, no text.
		/// </summary>
		public ProcessInfo(EntityTypes entityType, InfoTypes infoType, int done) : this(entityType, infoType, string.Empty)
		{
			Done = done;
		}
	}

	/// <summary>
	/// Counts of one export list.
	/// </summary>
	public class Summary
	{
		public int Total;
		public int Created;
		public int Skipped;
		public int SkippedWithError;
	}
}

// named in MainClass's usings; no type of it is used
namespace Ixleria.Invoicing.PublicEntities
{
}
