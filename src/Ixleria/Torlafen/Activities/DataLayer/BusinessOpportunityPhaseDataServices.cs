/*
 * Reads and writes business opportunity phase rows through stored procedures and plain SQL,
 * getting connections, commands and adapters from the DataLayerService base helpers. The full list
 * of phases is loaded once into a static DataTable, and that same table is handed back on every
 * later call. Save and delete go straight to the database and leave that table as it is. The three
 * scalar lookups return 0 when their query yields no row or a NULL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Talteria.CRM.Core.DataLayer;

namespace Ixleria.Torlafen.Activities.DataLayer
{
	/// <summary>
	/// Summary description for BusinessOpportunityPhaseDataServices.
	/// </summary>
	internal class BusinessOpportunityPhaseDataServices: DataLayerService
	{
		/// <summary>
		/// Passed as the category to every Trace.Write call in this class.
		/// </summary>
		private const string className= "Ixleria.Torlafen.Activities.DataLayer.BusinessOpportunityPhaseDataServices";

		/// <summary>
		/// Shared by all callers for the life of the process. It stays null until the first
		/// successful load, and no method here clears it.
		/// </summary>
		protected internal static DataTable GetAllBusinessOpportunityPhasesCache = null;

		/// <summary>
		/// Returns all BusinessOpportunityPhase.
		/// </summary>
		/// <returns>A DataTable containing all BusinessOpportunityPhase.</returns>
		public static DataTable GetAllBusinessOpportunityPhases()
		{
			// Only the first call reaches the database. Later calls return the same DataTable
			// instance, so a change a caller makes to its rows is seen by every other caller.
			if (GetAllBusinessOpportunityPhasesCache == null)
			{
				try
				{
					Trace.Write("Processing the GetAllBusinessOpportunityPhases() data service.",
						className);

					SqlConnection con;
					SqlDataAdapter da;

					GetConnectionAndAdapterForStoredProcedure(
						"proc_ACT_GetAllBusinessOpportunityPhases",
						out con, out da);

					DataSet ds = new DataSet();
					da.Fill(ds);
					con.Close();

					Trace.Write("Returned resultset contains " + 
						ds.Tables[0].Rows.Count + " items.",
						className);

					// The table is stored only after Fill succeeds, so a failed load leaves the
					// cache null and the next call tries again.
					GetAllBusinessOpportunityPhasesCache = ds.Tables[0];
				}
				catch (SystemException exc)
				{
					// Any SystemException from the connection or the fill is wrapped, so callers
					// see only DataLayerException.
					throw (new DataLayerException(exc));
				} 
			}
			return GetAllBusinessOpportunityPhasesCache;
		}

		public static void SaveBusinessOpportunityPhase(
			int idBusinessOpportunityPhase, string name, short phaseOrder,
			short averageDuration, Entities.BusinessOpportunityPhase.States state, double quotaFactor,
			byte successProbability, short maximumDuration, bool isActive, string highlightColor)
		{
			SqlConnection con;
			SqlCommand com;
			GetConnectionAndCommandForStoredProcedure(
				"proc_ACT_SaveBusinessOpportunityPhase",
				out con, out com);

			// A value of -1 means the parameter is left out of the call entirely. For example,
			// passing -1 as the id sends no @id_BusinessOpportunityPhase, and averageDuration and
			// maximumDuration follow the same rule.
			if (idBusinessOpportunityPhase != -1)
				com.Parameters.Add("@id_BusinessOpportunityPhase",
					SqlDbType.Int).Value = idBusinessOpportunityPhase;
			com.Parameters.Add("@Name", SqlDbType.NVarChar, 256).Value = name;
			com.Parameters.Add("@PhaseOrder", SqlDbType.SmallInt).Value = phaseOrder;
			if (averageDuration != -1)
				com.Parameters.Add("@AverageDuration",
					SqlDbType.SmallInt).Value = averageDuration;
			// The enum is converted to its underlying integer and sent as a TinyInt.
			com.Parameters.Add("@State", SqlDbType.TinyInt).Value = System.Convert.ToInt32(state);
			com.Parameters.Add("@QuotaFactor", SqlDbType.Float).Value = quotaFactor;
			// For this byte argument the value that is left out is 0, not -1.
			if (successProbability != 0)
				com.Parameters.Add("@SuccessProbability", SqlDbType.TinyInt).Value = successProbability;
			if (maximumDuration != -1)
				com.Parameters.Add("@MaximumDuration",
					SqlDbType.SmallInt).Value = maximumDuration;
			com.Parameters.Add("@IsActive", SqlDbType.Bit).Value = isActive;
			com.Parameters.Add("@HighlightColor", SqlDbType.VarChar, 15).Value = highlightColor;

			// The using block closes the connection even if ExecuteNonQuery throws.
			using (con)
			{
				con.Open();
				com.ExecuteNonQuery();
				com.Dispose();
			}
		}

		public static void DeleteBusinessOpportunityPhase(int idBusinessOpportunityPhase)
		{
			SqlConnection con;
			SqlCommand com;
			GetConnectionAndCommandForStoredProcedure(
				"proc_ACT_DeleteBusinessOpportunityPhase",
				out con, out com);

			com.Parameters.Add("@id_BusinessOpportunityPhase",
				SqlDbType.Int).Value = idBusinessOpportunityPhase;

			using (con)
			{
				con.Open();
				com.ExecuteNonQuery();
				com.Dispose();
			}
		}

		/// <summary>
		/// Returns the order number of the maximum order
		/// of all BusinessOpportunityPhases available.
		/// </summary>
		/// <returns>
		/// The order number of the maximum order
		/// of all BusinessOpportunityPhases available.
		/// </returns>
		public static int GetMaxBusinessOpportunityPhaseOrder()
		{
			SqlConnection con;
			SqlCommand com;
			GetConnectionAndCommandForSQLCommand(
				"SELECT MAX(PhaseOrder) FROM ACT_BusinessOpportunityPhase",
				out con, out com);

			// Stays 0 when the conversion fails. On an empty table MAX returns NULL, which
			// ExecuteScalar gives back as DBNull, so Convert.ToInt32 throws InvalidCastException
			// and the method returns 0.
			int result = 0;

			using (con)
			{
				con.Open();
				try
				{
					result = System.Convert.ToInt32(com.ExecuteScalar());
				}
				catch (System.InvalidCastException)
				{
				}
				finally
				{
					com.Dispose();
				}
			}
			return result;
		}

		public static int GetLostBusinessOpportunityPhase()
		{
			SqlConnection con;
			SqlCommand com;
			// The query matches a phase only if it both has QuotaFactor 0 and holds the highest
			// PhaseOrder. If no row matches, ExecuteScalar returns null, which Convert.ToInt32
			// turns into 0.
			GetConnectionAndCommandForSQLCommand(
				"SELECT " +
					"id_BusinessOpportunityPhase " +
				"FROM " +
					"ACT_BusinessOpportunityPhase " +
				"WHERE " +
					"QuotaFactor = 0 AND " +
					"PhaseOrder = (SELECT MAX(PhaseOrder) FROM ACT_BusinessOpportunityPhase)",
				out con, out com);

			int result = 0;

			using (con)
			{
				con.Open();
				try
				{
					result = System.Convert.ToInt32(com.ExecuteScalar());
				}
				catch (System.InvalidCastException)
				{
				}
				finally
				{
					com.Dispose();
				}
			}
			return result;
		}

		public static int GetSuccessfulBusinessOpportunityPhase()
		{
			SqlConnection con;
			SqlCommand com;
			// Returns the id of one row whose State column equals 2, or 0 if there is none.
			GetConnectionAndCommandForSQLCommand(
				"SELECT TOP 1 " +
					"id_BusinessOpportunityPhase " +
				"FROM " +
					"ACT_BusinessOpportunityPhase " +
				"WHERE " +
					"State = 2",
				out con, out com);

			int result = 0;

			using (con)
			{
				con.Open();
				try
				{
					result = System.Convert.ToInt32(com.ExecuteScalar());
				}
				catch (System.InvalidCastException)
				{
				}
				finally
				{
					com.Dispose();
				}
			}
			return result;
		}
	}
}
