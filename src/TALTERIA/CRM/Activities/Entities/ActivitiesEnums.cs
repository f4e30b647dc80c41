/*
 * Enumerations with explicit int values for recurrence, weekdays, and Outlook sensitivity,
 * importance, task status and busy status. Each carries an XmlType namespace, which XML
 * serialization uses for the type.
 */
using System.Xml.Serialization;

namespace TALTERIA.CRM.Activities.Entities
{
	/// <summary>
	/// Tyop Eventu opakowaèu.
	/// </summary>
	[XmlTypeAttribute(Namespace = "http://talteria.com/webservices/")]
    public enum ERecurrenceType : int
    {
        /// <summary>
        /// Empty is -1, kept apart from Daily, which is 0.
        /// </summary>
        Empty = -1,
        Daily = 0,
        Weekly = 1,
        Monthly = 2,
        MonthNth = 3,
        Yearly = 5,
        YearNth = 6
    }
	
	/// <summary>
	/// Enumerator dla pojedynczych dni tygodnia.
	/// Dla ka¿dego dnia jest osobna wartoœæ umo¿liwia potencjalny wybór wiele dni podczas
	/// jednego powtorzenia.
	/// </summary>
	[XmlTypeAttribute(Namespace = "http://talteria.com/webservices/")]
	public enum EDayOfWeek : int
    {
    	/// <summary>
    	/// Each day is a distinct power of two, with Sunday lowest, so days combine by bitwise OR.
    	/// For example, Monday | Friday is 2 | 32 = 34, and (value &amp; 32) != 0 detects Friday.
    	/// Empty is 0, meaning no days.
    	/// </summary>
    	Monday = 2,
    	Tuesday = 4,
    	Wednesday = 8,
    	Thursday = 16,
    	Friday = 32,
    	Saturday = 64,
    	Sunday = 1, 
        Empty = 0
    }
}
namespace Ixleria.Torlafen.Activities.Entities.Outlook
{
	[XmlTypeAttribute(Namespace = "http://talteria.com/webservices/")]
    public enum OLSensitivity : int
    {
        olNormal = 0, 
        olPersonal = 1, 
        olPrivate = 2, 
        olConfidential = 3
    }

    [XmlTypeAttribute(Namespace = "http://talteria.com/webservices/")]
	public enum OLImportance : int
    {
        olImportanceLow = 0, 
        olImportanceNormal = 1, 
        olImportanceHigh = 2

    }

	[XmlTypeAttribute(Namespace = "http://talteria.com/webservices/")]
	public enum OLTaskStatus : int
    {
        olTaskNotStarted = 0, 
        olTaskInProgress = 1, 
        olTaskComplete = 2, 
        olTaskWaiting = 3, 
        olTaskDeferred = 4
    }

	[XmlTypeAttribute(Namespace = "http://talteria.com/webservices/")]
	public enum OLBusyStatus : int
    {
        /// <summary>
        /// Members are listed out of numeric order. Only the explicit values count: Free is 0,
        /// Tentative 1, Busy 2 and OutOfOffice 3.
        /// </summary>
        olBusy = 2, 
        olFree = 0, 
        olOutOfOffice = 3, 
        olTentative = 1
    }
}
