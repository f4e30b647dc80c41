/*
 * Numeric ids 1000 to 1003 for Outlook tasks, events and mail events.
 */
namespace Ixleria.Torlafen.Activities.Entities.Outlook
{
	public enum OLTypes
	{
		OutlookTaskId = 1000,
		OutlookEventId = 1001,
		MailEventId = 1002,
		MailSendedEventId = 1003
	}
}
