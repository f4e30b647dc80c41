using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;
using Ixleria.Torlafen.Contacts.Support;

namespace ASPNetPortal
{
	/// <summary>
	/// The documents of the portal: the lists of a module's folder or of a contact, activity or
	/// business opportunity, one document, its copy and its deletion.
	/// </summary>
	public partial class DocumentDB
	{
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
		/// file name (beside the source file); returns its id.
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
				command.Parameters.Add("@FolderID", SqlDbType.Int).Value = folderId;
				command.Parameters.Add("@FileFriendlyName", SqlDbType.NVarChar, 150).Value = title;
				command.Parameters.Add("@Description", SqlDbType.NText).Value = description;
				command.Parameters.Add("@FileNameUrl", SqlDbType.NVarChar, 250).Value = newUrl;
				command.Parameters.Add("@ContentSize", SqlDbType.Int).Value = source == null ? 0 : source["ContentSize"];
				command.Parameters.Add("@DocumentTypeID", SqlDbType.Int).Value = documentTypeId;
				command.Parameters.Add("@ProjectID", SqlDbType.Int).Value = projectId;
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
	}
}
