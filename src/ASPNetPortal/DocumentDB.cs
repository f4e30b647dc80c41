using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using Ixleria.Torlafen.Contacts.Support;
using ASPNetPortal.DesktopModules.Documents;

namespace ASPNetPortal
{
	/// <summary>
	/// The documents of the portal: the lists of a module's folder or of a contact, activity or
	/// business opportunity, one document, its copy and its deletion.
	/// </summary>
	public partial class DocumentDB
	{
		/// <summary>
		/// Where the advanced search looks for its text.
		/// </summary>
		public enum SearchArea
		{
			OnlyTitle,
			TitleAndDescription,
			TitleAndDescriptionAndContent
		}

		private static SqlCommand Procedure(string name, SqlConnection connection)
		{
			SqlCommand command = new SqlCommand(name, connection);
			command.CommandType = CommandType.StoredProcedure;
			return command;
		}

		private static DataTable Fill(SqlCommand command)
		{
			DataTable result = new DataTable();
			new SqlDataAdapter(command).Fill(result);
			return result;
		}

		/// <summary>
		/// Ids of the module's documents (any module for -1) whose title or description holds the
		/// text (quotes around it are dropped).
		/// </summary>
		public int[] FindDocumentIds(int moduleId, string searchedText)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_DOCS_FindDocuments", connection);
				command.Parameters.Add("@ModuleID", SqlDbType.Int).Value = moduleId;
				command.Parameters.Add("@SearchText", SqlDbType.NVarChar, 1000).Value = searchedText.Trim('"');
				DataTable found = Fill(command);
				int[] ids = new int[found.Rows.Count];
				for (int i = 0; i < ids.Length; i++)
					ids[i] = Convert.ToInt32(found.Rows[i]["ItemID"]);
				return ids;
			}
		}

		/// <summary>
		/// The documents that match every criterion given; -1 (and a null contact) leaves a
		/// criterion out.
		/// </summary>
		public DataTable GetDocuments(int moduleId, int folderId, int documentTypeId, int projectId, NullableGuid contactId, int activityId, int boId)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_DOCS_GetDocuments", connection);
				command.Parameters.Add("@ModuleID", SqlDbType.Int).Value = moduleId;
				command.Parameters.Add("@FolderID", SqlDbType.Int).Value = folderId;
				command.Parameters.Add("@DocumentTypeID", SqlDbType.Int).Value = documentTypeId;
				command.Parameters.Add("@ProjectID", SqlDbType.Int).Value = projectId;
				command.Parameters.Add("@ContactID", SqlDbType.UniqueIdentifier).Value = ((object)contactId == null || contactId.IsNull) ? (object)DBNull.Value : (Guid)contactId;
				command.Parameters.Add("@ActivityID", SqlDbType.Int).Value = activityId;
				command.Parameters.Add("@BOID", SqlDbType.Int).Value = boId;
				return Fill(command);
			}
		}

		public DataTable GetDocuments(int moduleId, int folderId, int documentTypeId, int projectId, NullableGuid contactId)
		{
			return GetDocuments(moduleId, folderId, documentTypeId, projectId, contactId, -1, -1);
		}

		public DataRow GetSingleDocument(int documentId)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_DOCS_GetSingleDocument", connection);
				command.Parameters.Add("@ItemID", SqlDbType.Int).Value = documentId;
				DataTable document = Fill(command);
				return document.Rows.Count == 0 ? null : document.Rows[0];
			}
		}

		public void DeleteDocument(int documentId)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_DOCS_DeleteDocument", connection);
				command.Parameters.Add("@ItemID", SqlDbType.Int).Value = documentId;
				connection.Open();
				command.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// A new document with the title and a copy of the source document's file under the new
		/// file name (beside the source file); a folder, type or project of 0 is the source
		/// document's. Returns its id.
		/// </summary>
		public int CreateDocumentBasedOnContent(int moduleId, int folderId, string title, string description, int documentTypeId, int projectId,
			int sourceDocumentId, string newFileName, HttpServerUtility server, int activityId, NullableGuid contactId)
		{
			DataRow source = GetSingleDocument(sourceDocumentId);
			string sourceUrl = source == null ? "" : "" + source["FileNameUrl"];
			string newUrl = newFileName;
			if (sourceUrl.Length > 0)
			{
				newUrl = sourceUrl.Substring(0, sourceUrl.LastIndexOf('/') + 1) + Path.GetFileName(newFileName);
				if (File.Exists(server.MapPath(sourceUrl)))
					File.Copy(server.MapPath(sourceUrl), server.MapPath(newUrl), true);
			}
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_DOCS_CreateDocument", connection);
				command.Parameters.Add("@ModuleID", SqlDbType.Int).Value = moduleId;
				command.Parameters.Add("@FolderID", SqlDbType.Int).Value = folderId == 0 && source != null ? source["FolderID"] : folderId;
				command.Parameters.Add("@FileFriendlyName", SqlDbType.NVarChar, 150).Value = title;
				command.Parameters.Add("@Description", SqlDbType.NText).Value = description;
				command.Parameters.Add("@FileNameUrl", SqlDbType.NVarChar, 250).Value = newUrl;
				command.Parameters.Add("@ContentSize", SqlDbType.Int).Value = source == null ? 0 : source["ContentSize"];
				command.Parameters.Add("@DocumentTypeID", SqlDbType.Int).Value = documentTypeId == 0 && source != null ? source["DocumentTypeID"] : documentTypeId;
				command.Parameters.Add("@ProjectID", SqlDbType.Int).Value = projectId == 0 && source != null ? source["ProjectID"] : projectId;
				command.Parameters.Add("@ActivityID", SqlDbType.Int).Value = activityId;
				command.Parameters.Add("@ContactID", SqlDbType.UniqueIdentifier).Value = ((object)contactId == null || contactId.IsNull) ? (object)DBNull.Value : (Guid)contactId;
				command.Parameters.Add("@CreatedByUser", SqlDbType.NVarChar, 100).Value = HttpContext.Current.User.Identity.Name;
				connection.Open();
				return Convert.ToInt32(command.ExecuteScalar());
			}
		}

		/// <summary>
		/// The document templates of the template type (all for -1), only the active ones if asked.
		/// </summary>
		public DataTable GetDocumentTemplates(int templateTypeId, bool onlyActive)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_DOCS_GetDocumentTemplates", connection);
				command.Parameters.Add("@IdDocumentTemplateType", SqlDbType.Int).Value = templateTypeId;
				command.Parameters.Add("@OnlyActive", SqlDbType.Bit).Value = onlyActive;
				return Fill(command);
			}
		}

		/// <summary>
		/// Saves a document (a new one for id 0) with its file, as the Outlook add-in files a mail;
		/// returns its id. The department, state, collaborator, category and version arguments
		/// have no columns here.
		/// </summary>
		public int UpdateDocument(int owner, int documentId, string name, string filePath, string systemFileName, string originalName, byte[] data, int size,
			string mimeType, int departmentId, int stateId, int collaboratorId, NullableGuid publicDocCategoryId, bool isVersioned, string overwriteVersion,
			int activityId, int folderId, bool lockForCreator)
		{
			return SaveDocument(documentId, -1, folderId, name, null, filePath, data, size, mimeType, -1, -1, NullableGuid.Null, activityId, -1);
		}

		/// <summary>
		/// Saves a document (a new one for id 0): header, link and kinds; an empty file path (and
		/// null data) keeps the document's file. Returns its id.
		/// </summary>
		public int SaveDocument(int documentId, int moduleId, int folderId, string title, string description, string fileNameUrl, byte[] data, int size,
			string contentType, int documentTypeId, int projectId, NullableGuid contactId, int activityId, int boId)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_DOCS_SaveDocument", connection);
				command.Parameters.Add("@ItemID", SqlDbType.Int).Value = documentId;
				command.Parameters.Add("@ModuleID", SqlDbType.Int).Value = moduleId;
				command.Parameters.Add("@FolderID", SqlDbType.Int).Value = folderId;
				command.Parameters.Add("@FileFriendlyName", SqlDbType.NVarChar, 150).Value = title;
				command.Parameters.Add("@Description", SqlDbType.NText).Value = description == null ? (object)DBNull.Value : description;
				command.Parameters.Add("@FileNameUrl", SqlDbType.NVarChar, 250).Value = fileNameUrl == null ? "" : fileNameUrl;
				command.Parameters.Add("@Content", SqlDbType.Image).Value = data == null ? (object)DBNull.Value : data;
				command.Parameters.Add("@ContentSize", SqlDbType.Int).Value = size;
				command.Parameters.Add("@ContentType", SqlDbType.NVarChar, 100).Value = contentType == null ? "" : contentType;
				command.Parameters.Add("@DocumentTypeID", SqlDbType.Int).Value = documentTypeId;
				command.Parameters.Add("@ProjectID", SqlDbType.Int).Value = projectId;
				command.Parameters.Add("@ContactID", SqlDbType.UniqueIdentifier).Value = ((object)contactId == null || contactId.IsNull) ? (object)DBNull.Value : (Guid)contactId;
				command.Parameters.Add("@ActivityID", SqlDbType.Int).Value = activityId;
				command.Parameters.Add("@BOID", SqlDbType.Int).Value = boId;
				command.Parameters.Add("@UserName", SqlDbType.NVarChar, 100).Value = PortalSecurity.UserEmail;
				connection.Open();
				return Convert.ToInt32(command.ExecuteScalar());
			}
		}

		/// <summary>
		/// The document types (DocumentTypeID, Name).
		/// </summary>
		public DataTable GetDocumentTypes()
		{
			using (SqlConnection connection = Connections.Portal)
				return Fill(Procedure("proc_DOCS_GetDocumentTypes", connection));
		}

		/// <summary>
		/// The documents matching the advanced search's criteria, less those of folders the user
		/// may not read. The texts come escaped for a LIKE pattern (SqlFunctions.FilterSearchedText)
		/// and the searched text with a trailing "*".
		/// </summary>
		public DataTable SearchDocuments(RowFilling criteria)
		{
			using (SqlConnection connection = Connections.Portal)
			{
				SqlCommand command = Procedure("proc_DOCS_SearchDocuments", connection);
				command.Parameters.Add("@SearchedText", SqlDbType.NVarChar, 1000).Value = LikeText(("" + criteria.SearchedText).TrimEnd('*'));
				command.Parameters.Add("@Location", SqlDbType.Int).Value = (int)criteria.Location;
				command.Parameters.Add("@ContactName", SqlDbType.NVarChar, 200).Value = LikeText(criteria.ContactName);
				command.Parameters.Add("@ProjectName", SqlDbType.NVarChar, 200).Value = LikeText(criteria.ProjectName);
				command.Parameters.Add("@Author", SqlDbType.NVarChar, 100).Value = "" + criteria.Author;
				command.Parameters.Add("@CreatedAfter", SqlDbType.DateTime).Value = criteria.CreatedAfter.IsNull ? (object)DBNull.Value : criteria.CreatedAfter.GetDateTime.Date;
				command.Parameters.Add("@CreatedBefore", SqlDbType.DateTime).Value = criteria.CreatedBefore.IsNull ? (object)DBNull.Value : criteria.CreatedBefore.GetDateTime.Date;
				command.Parameters.Add("@ModifiedAfter", SqlDbType.DateTime).Value = criteria.ModifiedAfter.IsNull ? (object)DBNull.Value : criteria.ModifiedAfter.GetDateTime.Date;
				command.Parameters.Add("@ModifiedBefore", SqlDbType.DateTime).Value = criteria.ModifiedBefore.IsNull ? (object)DBNull.Value : criteria.ModifiedBefore.GetDateTime.Date;
				command.Parameters.Add("@DocumentTypeID", SqlDbType.Int).Value = criteria.Type;
				DataTable found = Fill(command);
				for (int i = found.Rows.Count - 1; i >= 0; i--)
					if (!FolderDB.CanReadFolder(found.Rows[i].IsNull("FolderID") ? -1 : Convert.ToInt32(found.Rows[i]["FolderID"])))
						found.Rows.RemoveAt(i);
				return found;
			}
		}

		// A LIKE pattern of SQL Server's escapes ([x], '') as MariaDB reads it.
		private static string LikeText(string text)
		{
			text = ("" + text).Replace("[%]", "\\%").Replace("[_]", "\\_").Replace("''", "'");
			return Regex.Replace(text, "\\[(.)\\]", "$1");
		}
	}
}
