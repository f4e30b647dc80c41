#region Using directives
using System;
using System.Data;

using ASPNetPortal;
#endregion

namespace ASPNetPortal
{
	public class Document
	{
		#region Private variables
		private int documentId;
		private DataRow documentData;
		private int folderId;
		private string documentName;
		private string documentSortKey;
		#endregion

		#region Constructors
		/// <summary>
		/// ItemId must be a non-null int column; a null FolderId is stored as -1.
		/// </summary>
		public Document(DataRow row)
		{
			documentData = row;
			documentId = (int)row["ItemId"];
			documentName = Convert.ToString(row["FileFriendlyName"]);
			// The sort key starts as the display name and can be replaced later through its
			// setter.
			documentSortKey = documentName;
			if (row["FolderId"] == DBNull.Value )
				folderId = -1;
			else
				folderId = (int)row["FolderId"];
		}
		#endregion

		#region Get/Set Properties
		public string DocumentName
		{
			get
			{
				return documentName;
			}
		}

		public string DocumentSortKey
		{
			get 
			{
				return documentSortKey;
			}
			set 
			{
				documentSortKey = value;
			}
		}

		public int FolderId
		{
			get 
			{
				return folderId;
			}
		}

		public int DocumentId
		{
			get 
			{
				return documentId;
			}
		}

		public DataRow DocumentData
		{
			get 
			{
				return documentData;
			}
		}
		#endregion
	}
}
