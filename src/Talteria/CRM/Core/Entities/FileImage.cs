using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web;

namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// A file kept in the FileImages table of the database and handed out by
	/// Talteria.CRM.Core.FileImageHandler at FileImage.ashx?id=&lt;Id&gt;.
	/// </summary>
	public class FileImage
	{
		private Guid _Id;
		private byte[] _Data;
		private string _FileName;
		private string _ContentType;

		public FileImage(byte[] data, string fileName, string contentType)
		{
			_Id = Guid.NewGuid();
			_Data = data;
			_FileName = fileName;
			_ContentType = contentType;
		}

		/// <summary>
		/// Address of the handler that sends this file
		/// </summary>
		public string HandlerUrl
		{
			get { return (HttpContext.Current.Request.ApplicationPath + "/").Replace("//", "/") + "FileImage.ashx?id=" + _Id.ToString(); }
		}

		/// <summary>
		/// Stores the file in the database
		/// </summary>
		public void Save()
		{
			SqlConnection connection = ASPNetPortal.Connections.Portal;

			SqlCommand cmd = new SqlCommand("proc_CORE_SaveFileImage", connection);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@Id", SqlDbType.UniqueIdentifier)).Value = _Id;
			cmd.Parameters.Add(new SqlParameter("@Data", SqlDbType.Image)).Value = _Data;
			cmd.Parameters.Add(new SqlParameter("@FileName", SqlDbType.NVarChar, 255)).Value = _FileName;
			cmd.Parameters.Add(new SqlParameter("@ContentType", SqlDbType.NVarChar, 100)).Value = _ContentType;

			connection.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				connection.Close();
			}
		}

		/// <summary>
		/// Reads a stored file; throws when there is none of that id
		/// </summary>
		public static FileImage GetById(Guid id)
		{
			SqlConnection connection = ASPNetPortal.Connections.Portal;

			SqlDataAdapter adapter = new SqlDataAdapter("proc_CORE_GetFileImageById", connection);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@Id", SqlDbType.UniqueIdentifier)).Value = id;

			DataSet ds = new DataSet();
			adapter.Fill(ds);

			DataRow row = ds.Tables[0].Rows[0];

			FileImage file = new FileImage((byte[])row["Data"], (string)row["FileName"], (string)row["ContentType"]);
			file._Id = id;
			return file;
		}

		/// <summary>
		/// Sends the file as a download in the current response
		/// </summary>
		public void WriteToResponse()
		{
			HttpResponse response = HttpContext.Current.Response;

			response.Clear();
			response.ContentType = _ContentType;
			response.AddHeader("Content-Disposition", "attachment; filename=\"" + HttpUtility.UrlPathEncode(Path.GetFileName(_FileName)) + "\"");
			response.BinaryWrite(_Data);
		}
	}
}
