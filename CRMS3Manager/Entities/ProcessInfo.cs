/*
 * Carries one report from the import data layer to its OnProcessInfo listeners: the import kind,
 * whether it is info, progress or an error, an optional exception and text. ImportRows sends
 * Import/Progress with the running row count, e.g. "200", every hundred rows.
 */
using System;

namespace CRMS3Manager.Entities
{
	/// <summary>
	/// A progress, result or error message of the import wizard's data layer.
	/// </summary>
	public class ProcessInfo
	{
		public enum EntityTypes { Import, ImportCallCenterCampaign, ImportProduct }
		public enum InfoTypes { Info, Progress, Error }

		public EntityTypes EntityType;
		public InfoTypes InfoType;
		public Exception Exception;
		public string Message;

		/// <summary>
		/// Leaves Exception null; the row-count progress reports are built this way.
		/// </summary>
		public ProcessInfo(EntityTypes entityType, InfoTypes infoType, string message) : this(entityType, infoType, null, message)
		{
		}

		public ProcessInfo(EntityTypes entityType, InfoTypes infoType, Exception exception, string message)
		{
			EntityType = entityType;
			InfoType = infoType;
			Exception = exception;
			Message = message;
		}
	}
}
