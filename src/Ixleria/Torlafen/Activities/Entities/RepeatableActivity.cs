using System;
using System.Collections;
using System.Data;

using Ixleria.Torlafen.Activities.Shared;

namespace Ixleria.Torlafen.Activities.Entities
{
	///<summary>
	/// Represents a activity that is repeatable.
	/// Corresponds to an instance of a repeatable activity -  in the database.
	/// </summary>
	public class RepeatableActivity : Entity, IRepeatable
	{
		
		///<summary>
		/// Describes the base types of repetition.
		/// </summary>
		public enum Types
		{
			/// <summary>
			/// Daily
			/// </summary>
			Daily = 0,

			/// <summary>
			/// Weekly
			/// </summary>
			Weekly = 1,

			/// <summary>
			/// Monthly
			/// </summary>
			Monthly = 2,

			/// <summary>
			/// Quarterly
			/// </summary>
			Quarterly = 3,

			/// <summary>
			/// Yearly
			/// </summary>
			Yearly = 4
		}		

		protected Types repetitionType;
		protected NullableDateTime lastOccurrence;
		protected DateTime firstOccurrence;


		///<remarks>Keep this an internal constructor so a programmer couldn't accidentaly instantiate it improperly.</remarks>
		internal RepeatableActivity(DataRow data, DateTime startDate) : base(data)
		{
			this.lastOccurrence = DbToBusinessTypesConverter.GetNullableDateTime(data, "RepeatingActivityLastOccurrence");
			// The default byte 1 is Types.Weekly. The column must hold a byte for the unboxing to
			// succeed.
			this.repetitionType = (Types) ((byte) DbToBusinessTypesConverter.NormalizeDataColumnValue(data,"RepetitionType",(object)(byte)1));
			// The first occurrence comes from the caller's start date, not from the row.
			this.firstOccurrence = startDate;
		}

		///<summary>
		/// Contructor.
		/// </summary>
		public RepeatableActivity(Types _repetitionType, NullableDateTime _lastOccurrence, DateTime _firstOccurrence)
		{
			// Assigned through properties without validation; order of the two dates is not
			// checked.
			this.LastOccurrence = _lastOccurrence;
			this.RepetitionType = _repetitionType;
			this.FirstOccurrence = _firstOccurrence;
		}

		///<summary>
		/// Checks the integrity of all the property values for the instance.
		/// Override this method in an inheriting class.
		/// </summary> 
		/// <param name="integrityErrors">A collection of texts that describe reasons of the invalid integrity, if the method returns 'false'.</param>
		/// <returns>True, if all the values of the entity are
		/// cosistent with the business rules, otherwise returns false.
		/// </returns>
		/// <remarks>An object created by invoking the 'new' operator usually does not have consistent values.</remarks>
		protected override bool CheckIntegrity(out ArrayList integrityErrors)
		{
			bool ok;

			ok = base.CheckIntegrity(out integrityErrors);

			// The bounds are the first and last Types (Daily 0 to Yearly 4). Enum casts
			// accept any number, so this is the only range check.
			if (((int) this.repetitionType < (int) Types.Daily) || ((int) this.repetitionType > (int) Types.Yearly))
			{
				ok = false;
				integrityErrors.Add("The unknown value of 'RepetitionType' property.");
			}

			return ok;			
		}

		#region Property accessors

		/// <summary>
		/// Gets or sets a value indicating when the activity repetition should occure.
		/// </summary>
		public Types RepetitionType
		{
			get { return this.repetitionType; }
			set { this.repetitionType = value; }
		}

		/// <summary>
		/// Gets or sets the end of the repetition.
		/// </summary>
		/// <remarks>It's a nullable DateTime.<br/>
		/// IsNull if the repetition doesn't expire.</remarks>
		public NullableDateTime LastOccurrence
		{
			// Null means the repetition has no end.
			get { return this.lastOccurrence; }
			set { this.lastOccurrence = value; }
		}

		public DateTime FirstOccurrence
		{
			get { return this.firstOccurrence; }
			set { this.firstOccurrence = value; }
		}

		#endregion
	}
}
