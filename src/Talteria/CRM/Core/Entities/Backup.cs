using System;
using System.Collections;
using System.IO;

namespace Talteria.CRM.Core.Entities
{
	/// <summary>
	/// A database backup file. Also serves as the IComparer that orders backups by creation time.
	/// </summary>
	public class Backup : IComparer
	{
		private FileInfo _File;

		public Backup(FileInfo file)
		{
			_File = file;
		}

		/// <summary>
		/// Full path of the backup file
		/// </summary>
		public string FileName
		{
			get { return _File.FullName; }
		}

		public DateTime CreatedDate
		{
			get { return _File.CreationTime; }
		}

		public int Compare(object x, object y)
		{
			return ((Backup)x).CreatedDate.CompareTo(((Backup)y).CreatedDate);
		}
	}
}
