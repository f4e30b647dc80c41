namespace ImportService
{
	/// <summary>
	/// A step of the Money S3 import: which entity, what happened, a text and the count done.
	/// </summary>
	public class ProcessInfo
	{
		public enum EntityTypes { None, MoneyS3, AddressKey, Activity, Contact, IncomingInvoice, SendInvoice, IncomingOrder, SendOrder }
		public enum InfoTypes { Year, Start, Finish, Process, Error }

		public EntityTypes EntityType;
		public InfoTypes InfoType;
		public string Message;
		public int Done;

		public ProcessInfo(EntityTypes entityType, InfoTypes infoType, string message, int done)
		{
			EntityType = entityType;
			InfoType = infoType;
			Message = message;
			Done = done;
		}
	}
}
