/*
 * An ASMX web service that gives an Outlook client access to CRM contacts, events, tasks, activity
 * documents and a few settings. Nearly every web method is a one-line pass-through to a static
 * service or data-layer call, and the class keeps no state of its own between calls. Two methods
 * do more work. CreateEvent converts an Outlook event, creates it, and then writes its recurrence
 * pattern and its modification date by the new id. AddFileToActivity first writes the uploaded
 * bytes to disk, then registers them as a document, and removes the file again if registration
 * returns zero.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Data;
using System.Diagnostics;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Contacts.PublicEntities.Search;
using Ixleria.Torlafen.Contacts.Services;

namespace TALTERIA.CRM.Dorledex.WebService
{
	/// <summary>
	/// Each web method here is a separate request, so nothing set in one call is available to the
	/// next.
	/// </summary>
	[WebService(Namespace="http://talteria.example/webservices/")]
	public class CRM4Outlook : System.Web.Services.WebService
	{
		public CRM4Outlook()
		{
			//CODEGEN: This call is required by the Web Services Designer.
			InitializeComponent();
		}

		#region Component Designer generated code
		//Required by the Web Services Designer
		private IContainer components = null;
				
		/// <summary>
		/// The InitializeComponent() required method for supporting the Web Services Designer.
		/// Do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		}
		
		/// <summary>
		/// The Dispose method is called by the .NET framework
		/// to cleanup the Web service component.
		/// </summary>
		/// <param name="disposing">Specifies whether the Dispose method has been called.</param>
		protected override void Dispose(bool disposing)
		{
			// The shown code never assigns components, so only base.Dispose has any effect here.
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		
		#region Contacts
		
		[WebMethod]
		public DataSet FindContactsByExample(string email, int[] type, string name) 
		{
			// The search example carries only the email, the type array and the name, and they are
			// matched together with And on the call below.
			IBasicContactSearchExample BasicContactSearchExample = new BasicContactSearchExample();
			BasicContactSearchExample.EmailAddress = email;
			BasicContactSearchExample.Type = type;
			BasicContactSearchExample.Name = name; 
			
			return Ixleria.Torlafen.Contacts.Services.Contacts.FindContactsByExampleDataSet(BasicContactSearchExample, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.And, null, null );
        }
		
		[WebMethod]
		public string GetNameById(Guid id)
		{
			IBasicContact contact=Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicContactByPrimaryKey(id);
			// A headquarters contact yields its Name and a person yields its LastName. Any other
			// contact type throws an ApplicationException that includes the type. A null result
			// matches neither check and fails on contact.GetType().
			if (contact is IBasicHeadQuarters)
				return ((IBasicHeadQuarters)contact).Name;
			else if (contact is IBasicPerson)
				return ((IBasicPerson)contact).LastName;
			else
				throw new ApplicationException(String.Format("Contact type {0} is not supported.",contact.GetType()));
		}
		
		[WebMethod]
		public string GetLastNameById(Guid id)
		{
			// Unlike GetNameById, this does no type dispatch and always reads LastName from a
			// person lookup.
			IBasicPerson person=Ixleria.Torlafen.Contacts.Services.Contacts.GetBasicPersonById(id);
			return person.LastName;
		}
		#endregion
		
		#region Events
		[WebMethod]
		public DataSet GetEventByExternalIdAndContactId(string entryId, Guid idContact)
		{
			return Ixleria.Torlafen.Activities.DataLayer.EventDataServices.GetEventByExternalIdAndContactId(entryId, idContact);
		}
		
		[WebMethod]
		public DataSet GetAllEventsForSynchronization(bool includeWithExternalId, int maxOldAge, int loggedUserId)
		{
			return Ixleria.Torlafen.Activities.DataLayer.EventDataServices.GetAllEventsForSynchronization(includeWithExternalId, maxOldAge, loggedUserId);
		}
		
		[WebMethod]
		public int CreateEvent(Ixleria.Torlafen.Activities.Entities.Outlook.OLEvent evt, DateTime outlookDate, int LoggedUserId)
		{
			// crmEvent starts null and SetCRMEvent fills it through the ref parameter. The flag
			// assignment on the next line depends on that method having assigned it.
			Ixleria.Torlafen.Activities.Entities.IEvent crmEvent = null;
			evt.SetCRMEvent(ref crmEvent, LoggedUserId);
			crmEvent.FromCRM4Outlook = true;
			
			// The create call returns the stored entity, and its PrimaryKey is the new activity id
			// used by the two updates that follow.
			int id = Ixleria.Torlafen.Activities.Services.EventServices.CreateEvent(crmEvent).PrimaryKey;
			// The recurrence pattern is written in a separate call by id after the event exists.
			Ixleria.Torlafen.Activities.DataLayer.ActivityDataServices.UpdateRecurrencePattern(id, crmEvent.RecurrencePattern);
			
			
			crmEvent.PrimaryKey = id;//I want to keep a good state in object
			// This write comes last and uses the client's outlookDate rather than the server
			// clock.
			Ixleria.Torlafen.Activities.DataLayer.ActivityDataServices.UpdateLastModificationDate(id, outlookDate);
				
			return crmEvent.PrimaryKey;
		}
		
		[WebMethod]
		public int UpDateEvent()
		{
			throw new ApplicationException("WebService not completed!");
		}
		#endregion
		
		#region Events
		[WebMethod]
		public DataSet GetEventByExternalId(string externalId)
		{
			return Ixleria.Torlafen.Activities.DataLayer.EventDataServices.GetEventByExternalId(externalId);
		}
		
		#endregion

		#region Tasks
		[WebMethod]
		public DataSet GetAllTasksForSynchronization(bool includeWithExternalId, int maxOldAge, int loggedUserId)
		{
			return Ixleria.Torlafen.Activities.DataLayer.TaskDataServices.GetAllTasksForSynchronization(includeWithExternalId, maxOldAge, loggedUserId);
		}
		
		[WebMethod]
		public int CreateTask()
		{
			throw new ApplicationException("WebService not completed!");
		}
		
		[WebMethod]
		public int UpDateTask()
		{
			throw new ApplicationException("WebService not completed!");
		}
		
		[WebMethod]
		public DataSet GetTaskByExternalId(string externalId)
		{
			return Ixleria.Torlafen.Activities.DataLayer.TaskDataServices.GetTaskByExternalId(externalId);
		}
		#endregion
		
		#region Documents
		/// <summary>
		/// Builds ~/uploads/yyyy/MM/{guid}/{guid}.msg from two fresh GUIDs, the second in "N" (no
		/// hyphens) format, so no two uploads share a folder or file name. Year and month come from
		/// the server's local time. For example, March of year Y gives ~/uploads/Y/03/….
		/// </summary>
		private string UploadFileAsVirtualPath(string fileInBase64)
		{
			string filename = Guid.NewGuid().ToString("N") + ".msg";
			string guid = Guid.NewGuid().ToString();
			string year = DateTime.Now.ToString("yyyy");
			string month = DateTime.Now.ToString("MM");

			string virtualPath = String.Format("~/uploads/{0}/{1}/{2}/{3}", year, month, guid, filename);
			// MapPath turns the application-relative virtual path into the physical disk path that
			// the directory and file calls need.
			string mappedFileNameAndPath = Server.MapPath(virtualPath);
			
			// CreateDirectory creates every missing level and does nothing if the folder already
			// exists.
			Directory.CreateDirectory(Path.GetDirectoryName(mappedFileNameAndPath));
			
			// Bad base64 throws a FormatException here, which is after the folder exists but
			// before any file is written.
			byte[] bytes = Convert.FromBase64String(fileInBase64);
			
			FileStream fs = new FileStream(mappedFileNameAndPath, FileMode.Create, FileAccess.Write);
			fs.Write(bytes, 0, bytes.Length);
			fs.Close();
			
			// The virtual path, not the physical one, is returned, and this is what gets stored on
			// the document record.
			return virtualPath;
		}
		
		[WebMethod]
		public void AddFileToActivity(int idActivity, string fileInBase64, string activityName, bool send)
		{
			ASPNetPortal.DocumentDB documentDB = new ASPNetPortal.DocumentDB();
			
			// The file is written before the document record exists, so a failed registration has
			// to clean it up.
			string filePath = this.UploadFileAsVirtualPath(fileInBase64);

			// This same zero is also passed as the documentID argument in the call below.
			int iResult = 0;	// zero denotes an error

			string fileType = @"application/octet-stream";
			// The StateID is 1002 when send is true and 1001 otherwise. Most other arguments are
			// fixed placeholders such as -1, 0 or empty values.
			iResult = documentDB.UpdateDocument(-1,				//owner
												iResult,		//documentID
												activityName,	//DocumentName
												filePath,		//filepath
												string.Empty,		//systemfilename
												string.Empty,		//FileOriginalName
												new byte[]{},   //FileData
												0,				//Document size
												fileType,		//document file type
												-1,				//Department ID is not supported in CRM
												(send ? 1002 : 1001),		//StateID
												0,				// CollaboratorId
												(Ixleria.Torlafen.Contacts.Support.NullableGuid)(string)null,			//PublicDocCategoryID
												false,			//IsVersioned
												string.Empty,		//Overwrite version 
												idActivity,		//Assigns document to activity
												-1,				//not to document folder
												true);			//The document will get a lock for the user who created the activity
			// On a zero result, the file is deleted through the same MapPath mapping before the
			// exception is thrown. The GUID folder created for it stays on disk.
			if (iResult == 0)
			{
				File.Delete(Server.MapPath(filePath));
				throw new ApplicationException("The document could not be added to the activity.");
			}
		}

		#endregion

		[WebMethod]
		public bool SaveEmailAsDocument()
		{
			// Reads the boolean app setting named SaveEmailAsDocument.
			return ASPNetPortal.Functions.GetBooleanFromAppSettings("SaveEmailAsDocument");																							
		}

		/// <summary>
		/// Get maxRequestLength for outlook
		/// </summary>
		/// <returns></returns>
		[WebMethod]
		public int GetMaxRequestLengthForOutlookMail()
		{
			// Reads the integer app setting named MaxRequestLengthForOutlookMail, so the client
			// can size mail uploads.
			return ASPNetPortal.Functions.GetIntFromAppSettings("MaxRequestLengthForOutlookMail");
		}

		#region FreeMail domains in DBE

		[WebMethod]
		public DataSet GetFreeMailDomainsTable()
		{		
			// Returns every free-mail domain row in one DataSet.
			return Talteria.CRM.Core.DataLayer.FreeMailDomainDataLayer.GetAllFreeMailDomain();
		}

		#endregion

		/// <summary>
		/// This method updates recurrence pattern of event. Wrapper for int for dayOfWeekMask - there is a bug with enum serialization
		/// </summary>
		/// <param name="id">activityId</param>
		/// <param name="rp"></param>
		/// <param name="dayOfWeekMask"></param>
		[WebMethod]
		public void UpdateRecurrencePattern(int id, TALTERIA.CRM.Activities.Entities.RecurrencePattern rp, int dayOfWeekMask)
		{
			// The cast accepts any int, including bit combinations that no enum member names. The
			// pattern's mask is overwritten before it is stored.
			rp.DayOfWeekMask = (TALTERIA.CRM.Activities.Entities.EDayOfWeek)dayOfWeekMask;
			Ixleria.Torlafen.Activities.DataLayer.ActivityDataServices.UpdateRecurrencePattern(id, rp);
		}
        /// <summary>
        /// Passes the lookup straight to the activity type service.
        /// </summary>
        [WebMethod]
        public string GetActivityTypeNameById(int id)
        {
            return Ixleria.Torlafen.Activities.Services.ActivityTypeServices.GetActivityTypeNameById(id);
        }
        /// <summary>
        /// Resolves an activity type id from the category string and the activity kind.
        /// </summary>
        [WebMethod]
        public int GetActivityTypeIdForCategory(string categories, Ixleria.Torlafen.Activities.Entities.Activity.Kinds kind)
        {
            return Ixleria.Torlafen.Activities.Services.ActivityTypeServices.GetActivityTypeIdForCategory(categories, kind);
        }
        /// <summary>
        /// Stores the client-side identifier on the activity.
        /// </summary>
        [WebMethod]
        public void UpdateExternalId(int id, string externalId)
        {
            Ixleria.Torlafen.Activities.DataLayer.ActivityDataServices.UpdateExternalId(id, externalId);
        }

        /// <summary>
        /// withoutCheck is handed to the delete service unchanged.
        /// </summary>
        [WebMethod]
        public void DeleteActivity(int id, bool withoutCheck)
        {
            Ixleria.Torlafen.Activities.Services.ActivityServices.DeleteActivity(id, withoutCheck);
        }

        /// <summary>
        /// Same data-layer call that CreateEvent makes after creating an event.
        /// </summary>
        [WebMethod]
        public void UpdateLastModificationDate(int id, DateTime lastModificationTimeOutlook)
        {
            Ixleria.Torlafen.Activities.DataLayer.ActivityDataServices.UpdateLastModificationDate(id, lastModificationTimeOutlook);
        }

        [WebMethod]
        public string GetUserEmail()
        {
            // Read from the portal security context of the current request.
            return ASPNetPortal.PortalSecurity.UserEmail;
        }
        [WebMethod]
        public int GetLoggedUserId()
        {
            // Taken from the shared activities context, not from any argument.
            return Ixleria.Torlafen.Activities.Shared.Context.LoggedUserId;
        }
        [WebMethod]
        public Talteria.CRM.Core.Entities.User GetUserById(int id)
        {
            return Talteria.CRM.Core.Services.UserServices.GetUserById(id);
        }

        [WebMethod]
        public Talteria.CRM.Core.Entities.VersionInfo GetVersionInfo()
        {
            // Combines the license's version with the current licence's full application name.
            return new Talteria.CRM.Core.Entities.VersionInfo(Talteria.CRM.Core.Licensing.License.Version, Talteria.CRM.Core.Licensing.License.CurrentLicence.ApplicationFullName);
        }

        //sets permission for entity
        [WebMethod]
        public void SetPermission(int userId, Talteria.CRM.Permission.Entities.EnumEntityType entityType, int entityId)
        {
            // Forwards the user, entity type and entity id to the permission service unchanged.
            Talteria.CRM.Permission.Services.PermissionServices.SetPermission(userId, entityType, entityId);
        }

        //checks if client version for outlook sync is compatible
        [WebMethod]
        public bool IsOutlookSyncCompatible(int major, int minor, int build, int revision)
        {
            // Returns true for every version passed in, and none of the four arguments is read.
            return true;
        }
    }
}
