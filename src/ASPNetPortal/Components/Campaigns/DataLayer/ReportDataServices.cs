/*
 * Runs report queries against the CRM database and either reads their rows into a DataTable or
 * turns them into inserts of campaign contacts. Each public entry point opens its own connection
 * from Connections.ConnectionString. It asks the IReportQuery for an optional prepare command and
 * an execution command bound to that connection, then runs them in that order. The two import
 * paths first hand the report a T-SQL wrapper through SetOutterQuery. That wrapper puts the
 * report's own SELECT in a {0} slot as a derived table named Data and inserts the mapped columns
 * into CAM_Contact inside one transaction. The full import numbers positions itself, while the
 * additive import skips rows already imported and calls a stored procedure for positions.
 */
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Security.Cryptography;
using System.Diagnostics;
using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Entities;


namespace ASPNetPortal.Components.Campaigns.DataLayer
{
  /// <summary>
  /// Holds only static helpers and a constant, so calls share no state and can run in any order.
  /// </summary>
  internal class ReportDataServices : DataLayerService
  {
    /// <summary>
    /// Passed as the category of each Trace.Write here, so the trace output of these services can
    /// be filtered together.
    /// </summary>
    private const string className = "ASPNetPortal.Components.Campaigns.DataLayer.ReportDataServices";

    /// <summary>
    /// Returns the rows of the report's execution query in a new DataTable; when the query yields
    /// no rows the table comes back empty, not null.
    /// </summary>
    public static DataTable GetDataTemplateForReport(IReportQuery reportQuery)
    {

      Trace.Write("Processing the GetDataTemplateForReport() service.", className);
      DataTable reportData = new DataTable();
      

      // A fresh connection per call; the using block disposes it even when one of the commands
      // throws.
      using (SqlConnection sqlConnection = new SqlConnection(Connections.ConnectionString))
      {

        // Both commands are built on this one connection and run one after the other on it, so
        // anything the prepare step leaves in the session, such as a temporary table, still exists
        // when the execution query runs.
        SqlCommand prepareQuery = reportQuery.GetPrepareQuery(sqlConnection);
        SqlCommand executionQuery = reportQuery.GetExecutionQuery(sqlConnection);
       
        SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(executionQuery);

        sqlConnection.Open();
        // The prepare step is optional; when the report supplies none, only the execution query
        // runs.
        if (prepareQuery != null)
          prepareQuery.ExecuteNonQuery();
      
        // Fill uses the connection opened above and adds the execution query's columns and rows to
        // reportData.
        sqlDataAdapter.Fill(reportData);

        // Dispose at the end of the using block would also close it; this only ends the connection
        // on the normal path before returning.
        sqlConnection.Close();
      }
      return reportData;
    }

    /// <summary>
    /// Copies every row of the report into campaignId as new contacts without checking for rows
    /// already there, so two calls with the same report insert each row twice.
    /// </summary>
    public static void ImportContactsFromReportToCampaign(int campaignId,  IReportQuery reportQuery, CampaignContactMapping mapping)
    {
      using (SqlConnection sqlConnection = new SqlConnection(Connections.ConnectionString))
      {
        // The insert wrapper is handed to reportQuery before the commands are requested below, so
        // both commands are obtained only after the outer query is in place.
        GetImportSQLCommand(campaignId, reportQuery, mapping);

        SqlCommand prepareQuery = reportQuery.GetPrepareQuery(sqlConnection);
        SqlCommand executionQuery = reportQuery.GetExecutionQuery(sqlConnection);

        // Opened only after both commands exist, so it is open solely for the time the statements
        // run.
        sqlConnection.Open();
        if (prepareQuery != null)
          prepareQuery.ExecuteNonQuery();
        // ExecuteNonQuery fits because the wrapper only inserts, updates and ends the transaction,
        // returning no rows to read.
        executionQuery.ExecuteNonQuery();

        sqlConnection.Close();
      }
      
    }

    /// <summary>
    /// Adds only report rows that are not yet in the campaign, matching the report's Id_Contact
    /// against the SystemID of existing contacts; the filter is built in
    /// GetImportAddContactsSQLCommand.
    /// </summary>
    public static void AddContactsFromReportToCampaign(int campaignId, IReportQuery reportQuery, CampaignContactMapping mapping)
    {
      using (SqlConnection sqlConnection = new SqlConnection(Connections.ConnectionString))
      {
        // Same order rule as the full import: the filtering wrapper is set before the commands are
        // fetched.
        GetImportAddContactsSQLCommand(campaignId, reportQuery, mapping);

        SqlCommand prepareQuery = reportQuery.GetPrepareQuery(sqlConnection);
        SqlCommand executionQuery = reportQuery.GetExecutionQuery(sqlConnection);

        sqlConnection.Open();
        if (prepareQuery != null)
          prepareQuery.ExecuteNonQuery();
        // Runs the wrapped insert, which also fixes the positions and commits or rolls back inside
        // the batch itself.
        executionQuery.ExecuteNonQuery();

        sqlConnection.Close();
      }

    }

    /// <summary>
    /// Returns nothing; its effect is the finished T-SQL pattern stored on reportSQLCommand through
    /// SetOutterQuery.
    /// </summary>
    public static void  GetImportSQLCommand(int campaignId, IReportQuery reportSQLCommand, CampaignContactMapping mapping)
    {
      Trace.Write("Processing the GetImportSQLCommand() data service.", className);
      
      // Each SELECT item comes from GetSQLForField, given whether the mapping ties the column to a
      // report field, the mapped value, and a third argument that is either a maximum-length
      // constant or a SQL type name such as "text" or "uniqueidentifier". IsIncluded is always 1.
      // State is the integer value of CampaignContactState.NeedsProcessing. id_Campaign is
      // campaignId written as plain digits, as it is an int.
      string insertPattern; 
			// ORDER BY [Name], [Lastname] fixes the order in which SQL Server hands out identity
			// values. The UPDATE then subtracts the campaign's lowest id_Contact, so new rows with
			// ids 501, 502 and 503 in an empty campaign get Position 0, 1 and 2. Because the
			// update covers all of the campaign's contacts, positions count from the campaign's
			// first contact, not from this batch. The batch rolls back when @@ERROR is non-zero
			// and commits otherwise.
			insertPattern = @"BEGIN TRAN

                            INSERT INTO CAM_Contact(
                             [Name], 
                             Street, 
                             City, 
                             Country, 
                             ICO, 
                             DIC, 
                             ZIPCode,
                             TitleBefore, 
                             TitleAfter, 
                             FirstName, 
                             LastName, 
                             Sex,
                             Phone, 
                             MobilePhone, 
                             Fax, 
                             Email, 
                             ContactNote, 
                             CampaignNote,
                             Source, 
                             SystemId, 
                             IsIncluded, 
                             State, 
                             id_Campaign
                            ) 
                            SELECT " 
       + ImportedDataListDataServices.GetSQLForField(mapping.IsNameMappedToField, mapping.Name, CampaignContactStringsMaximumLengths.Name) 
                             +" As [Name], "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsStreetMappedToField, mapping.Street, CampaignContactStringsMaximumLengths.Street) 
                             + @" As Street, "
                               + ImportedDataListDataServices.GetSQLForField(mapping.IsCityMappedToField, mapping.City, CampaignContactStringsMaximumLengths.Street) 
                             + @" As City, "
                                + ImportedDataListDataServices.GetSQLForField(mapping.IsCountryMappedToField, mapping.Country, CampaignContactStringsMaximumLengths.Country) 
                             + @" As Country, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsICOMappedToField, mapping.ICO, CampaignContactStringsMaximumLengths.ICO)
                             + @" As ICO, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsDICMappedToField, mapping.DIC, CampaignContactStringsMaximumLengths.ICO) 
                             + @" As DIC, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsZIPCodeMappedToField, mapping.ZIPCode, CampaignContactStringsMaximumLengths.ICO)  
                             + @" As ZIPCode, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsTitleBeforeMappedToField, mapping.TitleBefore, CampaignContactStringsMaximumLengths.Street) 
                             + @" As TitleBefore, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsTitleAfterMappedToField, mapping.TitleAfter, CampaignContactStringsMaximumLengths.Street) 
                             + @" As TitleAfter, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsFirstNameMappedToField, mapping.FirstName, CampaignContactStringsMaximumLengths.Street)
                             + @" As FirstName, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsLastNameMappedToField, mapping.LastName, CampaignContactStringsMaximumLengths.Street) 
                             + @" As LastName, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsSexMappedToField, mapping.Sex, CampaignContactStringsMaximumLengths.ICO) 
                             + @" As Sex, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsPhoneMappedToField, mapping.Phone, CampaignContactStringsMaximumLengths.Street) 
                             + @" As Phone, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsMobilePhoneMappedToField, mapping.MobilePhone, CampaignContactStringsMaximumLengths.Street) 
                             + @" As MobilePhone, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsFaxMappedToField, mapping.Fax, CampaignContactStringsMaximumLengths.Street) 
                             + @" As Fax, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsEmailMappedToField, mapping.Email, CampaignContactStringsMaximumLengths.Street) 
                             + @" As Email, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsClientNoteMappedToField, mapping.ClientNote, "text") 
                             + @" As ContactNote, "
                             +ImportedDataListDataServices.GetSQLForField(mapping.IsCampaignNoteMappedToField, mapping.CampaignNote, "text") 
                             + @" As CampaignNote, "
                             +ImportedDataListDataServices.GetSQLForField(mapping.IsSourceMappedToField, mapping.Source, CampaignContactStringsMaximumLengths.Country) 
                             +@" As Source, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsSystemIdMappedToField, mapping.SystemId, "uniqueidentifier") 
                             +@" As SystemId,  1 As IsIncluded,"
                             + (int)CampaignContactState.NeedsProcessing +
                             @" As State, "
                             +campaignId.ToString() 
                             +" As id_Campaign FROM ({0}) As Data ORDER BY [Name] ASC, [Lastname] ASC"
           +  @"
           DECLARE @FirstIdentity int

           SELECT @FirstIdentity = MIN(id_Contact)
           FROM CAM_Contact
           WHERE id_Campaign = " + campaignId.ToString() + @"

           UPDATE CAM_Contact
           SET Position = id_Contact - @FirstIdentity
           WHERE id_Campaign = " + campaignId.ToString() + @"

           IF @@ERROR <> 0 
           BEGIN
             ROLLBACK TRAN
           END
           ELSE
           BEGIN
            COMMIT TRAN
           END
          ";

      // The report's own query replaces {0} as derived table Data, so it must return every column
      // the mapping refers to.
      reportSQLCommand.SetOutterQuery(insertPattern);

    }

    /// <summary>
    /// Builds the same insert as GetImportSQLCommand but with three differences: it has no ORDER
    /// BY, a WHERE clause drops rows already imported, and proc_CAMPAIGN_SetPositions sets
    /// positions instead of the inline update.
    /// </summary>
    public static void GetImportAddContactsSQLCommand(int campaignId, IReportQuery reportQuery, CampaignContactMapping mapping)
    {
      Trace.Write("Processing the GetImportAddContactsSQLCommand() data service.", className);

      // The NOT IN subquery reads Id_Contact from Data, so the report query must return a column
      // of that name. Rows whose Id_Contact already appears as a SystemID in this campaign are
      // skipped.
      string insertPattern;
			// SystemID IS NOT NULL is needed because, in SQL, a NOT IN list that holds a NULL is
			// never true, so one contact lacking a SystemID would otherwise block every row. The
			// procedure call receives the campaign id and runs inside the same transaction as the
			// insert. The batch rolls back when @@ERROR is non-zero and commits otherwise.
			insertPattern = @"BEGIN TRAN

                            INSERT INTO CAM_Contact(
                             [Name], 
                             Street, 
                             City, 
                             Country, 
                             ICO, 
                             DIC, 
                             ZIPCode,
                             TitleBefore, 
                             TitleAfter, 
                             FirstName, 
                             LastName, 
                             Sex,
                             Phone, 
                             MobilePhone, 
                             Fax, 
                             Email, 
                             ContactNote, 
                             CampaignNote,
                             Source, 
                             SystemId, 
                             IsIncluded, 
                             State, 
                             id_Campaign
                            ) 
                            SELECT "
       + ImportedDataListDataServices.GetSQLForField(mapping.IsNameMappedToField, mapping.Name, CampaignContactStringsMaximumLengths.Name)
                             + " As [Name], "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsStreetMappedToField, mapping.Street, CampaignContactStringsMaximumLengths.Street)
                             + @" As Street, "
                               + ImportedDataListDataServices.GetSQLForField(mapping.IsCityMappedToField, mapping.City, CampaignContactStringsMaximumLengths.Street)
                             + @" As City, "
                                + ImportedDataListDataServices.GetSQLForField(mapping.IsCountryMappedToField, mapping.Country, CampaignContactStringsMaximumLengths.Country)
                             + @" As Country, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsICOMappedToField, mapping.ICO, CampaignContactStringsMaximumLengths.ICO)
                             + @" As ICO, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsDICMappedToField, mapping.DIC, CampaignContactStringsMaximumLengths.ICO)
                             + @" As DIC, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsZIPCodeMappedToField, mapping.ZIPCode, CampaignContactStringsMaximumLengths.ICO)
                             + @" As ZIPCode, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsTitleBeforeMappedToField, mapping.TitleBefore, CampaignContactStringsMaximumLengths.Street)
                             + @" As TitleBefore, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsTitleAfterMappedToField, mapping.TitleAfter, CampaignContactStringsMaximumLengths.Street)
                             + @" As TitleAfter, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsFirstNameMappedToField, mapping.FirstName, CampaignContactStringsMaximumLengths.Street)
                             + @" As FirstName, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsLastNameMappedToField, mapping.LastName, CampaignContactStringsMaximumLengths.Street)
                             + @" As LastName, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsSexMappedToField, mapping.Sex, CampaignContactStringsMaximumLengths.ICO)
                             + @" As Sex, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsPhoneMappedToField, mapping.Phone, CampaignContactStringsMaximumLengths.Street)
                             + @" As Phone, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsMobilePhoneMappedToField, mapping.MobilePhone, CampaignContactStringsMaximumLengths.Street)
                             + @" As MobilePhone, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsFaxMappedToField, mapping.Fax, CampaignContactStringsMaximumLengths.Street)
                             + @" As Fax, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsEmailMappedToField, mapping.Email, CampaignContactStringsMaximumLengths.Street)
                             + @" As Email, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsClientNoteMappedToField, mapping.ClientNote, "text")
                             + @" As ContactNote, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsCampaignNoteMappedToField, mapping.CampaignNote, "text")
                             + @" As CampaignNote, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsSourceMappedToField, mapping.Source, CampaignContactStringsMaximumLengths.Country)
                             + @" As Source, "
                             + ImportedDataListDataServices.GetSQLForField(mapping.IsSystemIdMappedToField, mapping.SystemId, "uniqueidentifier")
                             + @" As SystemId,  1 As IsIncluded,"
                             + (int)CampaignContactState.NeedsProcessing +
                             @" As State, "
                             + campaignId.ToString()
                             + " As id_Campaign FROM ({0}) As Data "
           + @" WHERE Id_Contact NOT IN ( SELECT SystemID FROM CAM_Contact WHERE id_Campaign = " + campaignId.ToString() + @" AND SystemID IS NOT NULL ) 
           EXEC [proc_CAMPAIGN_SetPositions] " + campaignId.ToString() + @"

           IF @@ERROR <> 0 
           BEGIN
             ROLLBACK TRAN
           END
           ELSE
           BEGIN
            COMMIT TRAN
           END
          ";

      // Stores the pattern on reportQuery; the caller fetches the prepare and execution commands
      // only after this, as AddContactsFromReportToCampaign does.
      reportQuery.SetOutterQuery(insertPattern);

    }
  }
}
