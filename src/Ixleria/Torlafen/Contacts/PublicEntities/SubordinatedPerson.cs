using System;
using System.Data;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// A person in a firm or centre with the data of that link (one row of the link procedures).
	/// </summary>
	[Serializable]
	public class SubordinatedPerson : ISubordinatedPerson
	{
		protected DataRow row;
		protected Guid id_HQ;
		protected Guid id_Person;
		protected bool isActive;
		protected bool isDeleted;
		protected bool isHQDeleted;
		protected string note;
		protected string position;
		protected string phone;
		protected string mobilePhone;
		protected string fax;
		protected string email;

		public SubordinatedPerson(DataRow row)
		{
			this.row = row;
			// Cast directly, so these two columns must exist and hold Guids; a missing column or
			// DBNull throws.
			id_HQ = (Guid)row["Id_HQ"];
			id_Person = (Guid)row["Id_Person"];
			isActive = Flag("IsActive");
			isDeleted = Flag("IsDeleted");
			isHQDeleted = Flag("IsHQDeleted");
			note = Text("Note");
			position = Text("Position");
			phone = Text("Phone");
			mobilePhone = Text("MobilePhone");
			fax = Text("Fax");
			email = Text("Email");
		}

		private string Text(string column)
		{
			// A missing column and DBNull both give null, so rows that lack some columns still
			// load.
			if (!row.Table.Columns.Contains(column) || row[column] is DBNull) return null;
			return row[column].ToString();
		}

		private bool Flag(string column)
		{
			string text = Text(column);
			// Only "1" or "true" in any letter case count as set; "0", "yes", null and anything
			// else give false.
			return text != null && (text == "1" || text.ToLower() == "true");
		}

		public string MobilePhone { get { return mobilePhone; } set { mobilePhone = value; } }
		public Guid Id_HQ { get { return id_HQ; } set { id_HQ = value; } }
		public Guid Id_Person { get { return id_Person; } set { id_Person = value; } }
		/// <summary>
		/// These read the row on each call, so they follow later changes to it, while the setters
		/// above change only the fields.
		/// </summary>
		public bool IsPrimaryHQ { get { return Flag("IsPrimaryHQ"); } }
		public string HQName { get { return Text("HQName"); } }
		public string Category { get { return Text("Category"); } }
		public string HQCategory { get { return Text("HQCategory"); } }
		/// <summary>
		/// Gives 0 when the column is missing or DBNull; values above 255 make Convert.ToByte throw
		/// OverflowException.
		/// </summary>
		public byte HQType { get { return Text("HQType") == null ? (byte)0 : Convert.ToByte(row["HQType"]); } }
		public string PersonName { get { return Text("PersonName"); } }
		public string PersonCategory { get { return Text("PersonCategory"); } }
		public bool IsActive { get { return isActive; } set { isActive = value; } }
		public bool IsDeleted { get { return isDeleted; } set { isDeleted = value; } }
		public bool IsHQDeleted { get { return isHQDeleted; } set { isHQDeleted = value; } }
		public string Note { get { return note; } set { note = value; } }
		public string Position { get { return position; } set { position = value; } }
		public string Phone { get { return phone; } set { phone = value; } }
		public string Fax { get { return fax; } set { fax = value; } }
		public string Email { get { return email; } set { email = value; } }
	}
}
