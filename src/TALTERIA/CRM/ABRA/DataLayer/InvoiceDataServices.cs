/*
 * Runs stored procedures and returns each result as a DataTable. Every method follows the same
 * order: get a connection and a stored-procedure adapter from the inherited helper, add any
 * parameters to its SelectCommand, fill a new DataSet, close the connection, trace the row count
 * and return the first table. The two firm methods build a WHERE-clause text from the firm ID,
 * contact type and optional date bounds, and pass it as one parameter instead of separate values.
 * All methods are static and share only the trace category constant.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Ixleria.Invoicing.DataLayer;
using Ixleria.Torlafen.Contacts.Business;
using Ixleria.Torlafen.Contacts.Support;

namespace TALTERIA.CRM.ABRA.DataLayer
{
  /// <summary>
  /// Summary description for InvoiceDataServices.
  /// </summary>
	internal class InvoiceDataServices : DataLayerService
	{
		/// <summary>
		/// Category text given to every Trace.Write call in this class, so trace lines from all
		/// these methods group under one name.
		/// </summary>
		private const String className = "Ixleria.Invoicing.DataLayer.InvoiceDataServices";

    #region Get Invoice(s) detail information (Methods)

		public static DataTable GetInvoiceSumTotal(Guid idContact)
		{
			Trace.Write("Processing the GetInvoiceSumTotal() data service.", className);

			SqlConnection cnn;
			SqlDataAdapter da;

			// The helper returns both the connection and an adapter whose SelectCommand targets
			// the named procedure. Parameters must be added to that SelectCommand before Fill
			// runs.
			GetConnectionAndAdapterForStoredProcedure("proc_ABRA_GetInvoiceSumTotal", out cnn, out da);
	
			// The Guid is sent as a UniqueIdentifier under the name @id_contact.
			SqlParameter prmIDContact = new SqlParameter("@id_contact",SqlDbType.UniqueIdentifier);
			prmIDContact.Value = idContact;
			da.SelectCommand.Parameters.Add(prmIDContact);

			DataSet dataSet = new DataSet();
			// Fill puts each result set into its own table. Only Tables[0] is returned, so the
			// procedure must return at least one result set or the index below throws.
			da.Fill(dataSet);
           
			// Closing comes after Fill has read all rows, because the DataTable keeps its data
			// once the connection is gone.
			cnn.Close();

			Trace.Write("Returned resultset contains " + dataSet.Tables[0].Rows.Count + " items.", className);

			return dataSet.Tables[0];
		}

		public static DataTable GetAllInvoiceItemTypes()
		{
			Trace.Write("Processing the GetAllInvoiceItemTypes() data service.", className);

			SqlConnection cnn;
			SqlDataAdapter da;

			GetConnectionAndAdapterForStoredProcedure("proc_ABRA_GetAllInvoiceItemTypes", out cnn, out da);
			
			DataSet dataSet = new DataSet();
			da.Fill(dataSet);
           
			cnn.Close();

			Trace.Write("Returned resultset contains " + dataSet.Tables[0].Rows.Count + " items.", className);

			return dataSet.Tables[0];
		}

		public static DataTable GetAllGroups()
		{
			Trace.Write("Processing the GetAllGroups() data service.", className);

			SqlConnection cnn;
			SqlDataAdapter da;

			GetConnectionAndAdapterForStoredProcedure("proc_ABRA_GetAllGroups", out cnn, out da);
			
			DataSet dataSet = new DataSet();
			da.Fill(dataSet);
           
			cnn.Close();

			Trace.Write("Returned resultset contains " + dataSet.Tables[0].Rows.Count + " items.", className);

			return dataSet.Tables[0];
		}


		public static DataTable GetGroupEmail(int groupID)
		{
			Trace.Write("Processing the GetGroupEmail() data service.", className);

			SqlConnection cnn;
			SqlDataAdapter da;

			GetConnectionAndAdapterForStoredProcedure("proc_ABRA_GetGroupEmail", out cnn, out da);
			
			// The group number is sent as an Int under the name @groupID.
			SqlParameter prmGroupID = new SqlParameter("@groupID",SqlDbType.Int);
			prmGroupID.Value = groupID;
			da.SelectCommand.Parameters.Add(prmGroupID);
			
			DataSet dataSet = new DataSet();
			da.Fill(dataSet);
           
			cnn.Close();

			Trace.Write("Returned resultset contains " + dataSet.Tables[0].Rows.Count + " items.", className);

			return dataSet.Tables[0];
		}


		public static DataTable GetAllMySentInvoices()
		{
			Trace.Write("Processing the GetAllMySentInvoices() data service.", className);

			SqlConnection cnn;
			SqlDataAdapter da;

			GetConnectionAndAdapterForStoredProcedure("proc_ABRA_GetAllMySentInvoices", out cnn, out da);
			
			DataSet dataSet = new DataSet();
			da.Fill(dataSet);
           
			cnn.Close();

			Trace.Write("Returned resultset contains " + dataSet.Tables[0].Rows.Count + " items.", className);

			return dataSet.Tables[0];
		}

      /// <summary>
      /// Get all Invoices for conditions FirmID, From, To, contactType.
      /// </summary>
      /// <param name="FirmID">contact firm ID</param>
      /// <param name="From">Added FROM</param>
      /// <param name="To">Added TO</param>
      /// <param name="contactType">contact type</param>      
      /// <returns>DataTable containing the data for Invoice. each record has an Invoice.</returns>      
      public static DataTable GetSentInvoicesForFirm(int FirmID, NullableDateTime From, NullableDateTime To, BasicContacts.Type contactType) 
      {
          // FirmID 42 and a contact type whose enum value is 3 give "WHERE Contact.ImportedID = 42
          // AND Contact.Type = 3". The enum is cast to int, so its number, not its name, goes into
          // the text.
          string Condition = "WHERE Contact.ImportedID = " + FirmID.ToString() + " AND Contact.Type = " + ((int)contactType).ToString();
          // Each date bound is appended only when it is set; an unset bound leaves that side of
          // the range open. Both bounds are inclusive.
          if (From != NullableDateTime.Null)
              Condition += " AND Datuct >= {d '" + From.GetDateTime.ToString("yyyy-MM-dd") + "'}";
          if (To != NullableDateTime.Null)
              Condition += " AND Datuct <= {d '" + To.GetDateTime.ToString("yyyy-MM-dd") + "'}";
          
          Trace.Write("Processing the GetSentInvoicesForFirm() data service.", className);

          SqlConnection cnn;
          SqlDataAdapter da;

          GetConnectionAndAdapterForStoredProcedure("proc_ABRA_GetSentInvoices", out cnn, out da);

          // The whole clause travels as one VarChar parameter sized 4000. The procedure receives
          // it as text, not as typed values.
          SqlParameter prmCondition = new SqlParameter("@Condition", SqlDbType.VarChar, 4000);
          prmCondition.Value = Condition;
          da.SelectCommand.Parameters.Add(prmCondition);
          
          DataSet dataSet = new DataSet();
          da.Fill(dataSet);

          cnn.Close();

          Trace.Write("Returned resultset contains " + dataSet.Tables[0].Rows.Count + " items.", className);

          return dataSet.Tables[0];
      }

      /// <summary>
      /// Get all Invoices for conditions FirmID, From, To, contactType.
      /// </summary>
      /// <param name="FirmID">contact firm ID</param>
      /// <param name="From">Added FROM</param>
      /// <param name="To">Added TO</param>
      /// <param name="contactType">contact type</param>      
      /// <returns>DataTable containing the data for Invoice. each record has an Invoice.</returns>      
      public static DataTable GetIncommingInvoicesForFirm(int FirmID, NullableDateTime From, NullableDateTime To, BasicContacts.Type contactType)
      {
          // Builds the same clause as the sent-invoices method; only the procedure called below
          // differs.
          string Condition = "WHERE Contact.ImportedID = " + FirmID.ToString() + " AND Contact.Type = " + ((int)contactType).ToString();
          if (From != NullableDateTime.Null)
              Condition += " AND Datuct >= {d '" + From.GetDateTime.ToString("yyyy-MM-dd") + "'}";
          if (To != NullableDateTime.Null)
              Condition += " AND Datuct <= {d '" + To.GetDateTime.ToString("yyyy-MM-dd") + "'}";

          Trace.Write("Processing the GetIncommingInvoicesForFirm() data service.", className);

          SqlConnection cnn;
          SqlDataAdapter da;

          // Same parameter shape as proc_ABRA_GetSentInvoices, so both procedures must accept the
          // same @Condition text.
          GetConnectionAndAdapterForStoredProcedure("proc_ABRA_GetIncommingInvoices", out cnn, out da);

          SqlParameter prmCondition = new SqlParameter("@Condition", SqlDbType.VarChar, 4000);
          prmCondition.Value = Condition;
          da.SelectCommand.Parameters.Add(prmCondition);

          DataSet dataSet = new DataSet();
          da.Fill(dataSet);

          cnn.Close();

          Trace.Write("Returned resultset contains " + dataSet.Tables[0].Rows.Count + " items.", className);

          // Only the first table is handed to the caller; any further result sets filled into the
          // DataSet are not returned.
          return dataSet.Tables[0];
      }

    #endregion

	}
}
