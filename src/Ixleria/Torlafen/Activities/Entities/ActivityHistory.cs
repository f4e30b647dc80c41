/*
 * Builds read-only activity history records from ADO.NET data rows. The internal constructor
 * copies one row's columns into protected fields, and the getters return those fields unchanged.
 * DataToInstances turns a whole DataTable into an array of records. Nullable text and date columns
 * are read through DbToBusinessTypesConverter, while the two integer keys are parsed directly.
 */
using System;
using System.Data;
using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// Class to represent a table in the DataBase
	/// </summary>
	public class ActivityHistory
	{
		protected int primaryKey;
		protected NullableDateTime finishDate;
		protected string modifiedBy;
		protected string contactPerson;
		protected string companyName;
		protected string activityType;
		protected byte completed;
		protected string owner;
		protected NullableDateTime modifiedDate;
		protected int activityID;
		
		internal ActivityHistory(DataRow row)
		{
			// The key is parsed from the column's string form, so a DBNull value becomes an empty
			// string and Convert.ToInt32 throws FormatException; id_Activity below behaves the
			// same way.
			this.primaryKey = Convert.ToInt32(row["ID_ActivityHistory"].ToString());
			this.finishDate = DbToBusinessTypesConverter.GetNullableDateTime(row, "FinishDate");
			this.modifiedBy = DbToBusinessTypesConverter.GetNullableString(row, "ModifiedBy");
			this.contactPerson = DbToBusinessTypesConverter.GetNullableString(row, "ContactPerson");
			this.companyName = DbToBusinessTypesConverter.GetNullableString(row, "CompanyName");
			this.activityType = DbToBusinessTypesConverter.GetNullableString(row, "ActivyType");
			// Completed is read through NormalizeDataColumnValue with 0 as the fallback argument,
			// then parsed from text; a value outside 0 to 255 makes Convert.ToByte throw
			// OverflowException.
			this.completed = Convert.ToByte(
				DbToBusinessTypesConverter.NormalizeDataColumnValue(row, "Completed", 0).ToString());
			this.owner = DbToBusinessTypesConverter.GetNullableString(row, "Owner");
			this.modifiedDate = DbToBusinessTypesConverter.GetNullableDateTime(row, "ModifiedDate");
			this.activityID = Convert.ToInt32(row["id_Activity"].ToString());
		}
		
		public int PrimaryKey 
		{
			get
			{
				return this.primaryKey;
			}
		}
				
		public int ActivityID 
		{
			get
			{
				return this.activityID;
			}
		}
		
		public string ActivityType 
		{
			get
			{
				return this.activityType;
			}
		}
		
		public string Owner 
		{
			get
			{
				return this.owner;
			}
		}

		public byte Completed 
		{
			get
			{
				return this.completed;
			}
		}
		
		public NullableDateTime FinishDate 
		{
			get
			{
				return this.finishDate;
			}
		}
		
		public string ContactPerson 
		{
			get
			{
				return this.contactPerson;
			}
		}
		
		public string CompanyName 
		{
			get
			{
				return this.companyName;
			}
		}
		
		public string ModifiedBy 
		{
			get
			{
				return this.modifiedBy;
			}
		}
		
		public NullableDateTime ModifiedDate 
		{
			get
			{
				return this.modifiedDate;
			}
		}

		public static ActivityHistory[] DataToInstances(DataTable data)
		{
			// The array is sized to the row count and filled in row order, so an empty table gives
			// an empty array, and a row that fails to convert throws before any array is returned.
			ActivityHistory[] activityHistory = new ActivityHistory[data.Rows.Count];

			int i = 0;
			foreach (DataRow row in data.Rows) 
			{
				activityHistory[i++] = new ActivityHistory(row);
			}
			
			return activityHistory;	
		}

	}
}
