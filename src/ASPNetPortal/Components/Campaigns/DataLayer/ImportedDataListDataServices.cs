/*
 * Reads imported contact lists and copies their rows into a campaign's CAM_Contact table. Listing
 * lists, creating views over list tables and sampling a list's columns use the database named by
 * the ImportedListsDBConnectionString app setting. The list import uses
 * ASPNetPortal.Connections.ConnectionString, and the temp-table import uses the helper overload
 * that takes no connection string. Both imports build one T-SQL batch that opens a transaction,
 * runs INSERT ... SELECT into CAM_Contact, assigns positions and commits or rolls back on @@ERROR.
 * Each target column's expression comes from GetSQLForField, which turns a mapping entry into a
 * bracketed source column or a quoted literal.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Talteria.CRM.Core;
using ExtendedConfigurationSettings = Core.ExtendedConfigurationSettings;
using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Entities;

namespace ASPNetPortal.Components.Campaigns.DataLayer
{
	public class ImportedDataListDataServices : DataLayerService
	{
		/// <summary>
		/// Trace category for this class's Trace.Write calls.
		/// </summary>
		private const string className = "ASPNetPortal.Components.Campaigns.DataLayer.ImportedDataListDataServices";

		/// <summary>
		/// Returns the first table from the procedure on the imported-lists database. The
		/// connection is not opened here, which leaves that to Fill, and failures are rethrown as
		/// DataLayerException.
		/// </summary>
		public static DataTable GetAllImportedDataLists()
		{
			try
			{
				Trace.Write("Processing the GetAllImportedDataLists() service.", className);

                SqlConnection conn;
                SqlDataAdapter adap;

                GetConnectionAndAdapterForStoredProcedure(
                    "proc_CAMPAIGN_GetAllImportedDataLists",
                    ExtendedConfigurationSettings.AppSettings["ImportedListsDBConnectionString"],
                    out conn, 
                    out adap);

                DataSet ds = new DataSet();

                adap.Fill(ds);
                conn.Close();

                return ds.Tables[0];
			}
			catch(SystemException e)
			{
				throw new DataLayerException(e);
			}
		}

        /// <summary>
        /// Runs the view-creating procedure on the imported-lists database, passing the table name
        /// and the view name as VarChar(500) parameters; nothing is returned.
        /// </summary>
        public static void CreateViewForTable(string tableName, string viewName)
        {
            try
            {
                Trace.Write("Processing the CreateViewForTable() data service.", className);

                SqlConnection conn;
                SqlCommand cmd;

                GetConnectionAndCommandForStoredProcedure(
                    "proc_CAMPAIGN_CreateViewForTable",
                    ExtendedConfigurationSettings.AppSettings["ImportedListsDBConnectionString"],
                    out conn,
                    out cmd
                );

                SqlParameter paramTableName = new SqlParameter("@TableName", SqlDbType.VarChar, 500);
                paramTableName.Value = tableName;
                cmd.Parameters.Add(paramTableName);

                SqlParameter paramViewName = new SqlParameter("@ViewName", SqlDbType.VarChar, 500);
                paramViewName.Value = viewName;
                cmd.Parameters.Add(paramViewName);
                

                conn.Open();

                int result = cmd.ExecuteNonQuery();
             
                conn.Close();
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
        }

        /// <summary>
        /// Samples one row of the list named by reportQuery.Query so callers get its columns. The
        /// whole Query string is bracketed as one identifier: "Imp1" gives SELECT TOP 1 * FROM
        /// [Imp1], and a dotted name such as "dbo.Imp1" is read as a single object name, not a
        /// schema and table.
        /// </summary>
        public static DataTable GetDataTemplateForImportedDataList(IReportQuery reportQuery)
        {
            try
            {
                Trace.Write("Processing the GetDataTemplateForImportedDataList() service.", className);

                SqlConnection conn;
                SqlDataAdapter adap;
                string sqlCommand = "SELECT TOP 1 * FROM "  + PatchSQLObjectIdentifier(reportQuery.Query);

                GetConnectionAndAdapterForSQLCommand(sqlCommand,
                    ExtendedConfigurationSettings.AppSettings["ImportedListsDBConnectionString"],
                    out conn, out adap);

                DataSet ds = new DataSet();
                adap.Fill(ds);
                conn.Close();

                return ds.Tables[0];
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
        }

        /// <summary>
        /// GetImportSQLCommand hands the import batch to reportQuery first, so the prepare and
        /// execute commands are requested only after the outer query is in place. Both are bound to
        /// this connection and run on it while it is open, prepare first. The using block disposes
        /// the connection if either command throws.
        /// </summary>
        public static void ImportContactsFromListToCampaign(int campaignId, IReportQuery reportQuery, string databaseName, CampaignContactMapping mapping)
        {
            using (SqlConnection conn = new SqlConnection(ASPNetPortal.Connections.ConnectionString))
            {
                GetImportSQLCommand(campaignId, reportQuery, databaseName, mapping);


                SqlCommand cmdPrepare = reportQuery.GetPrepareQuery(conn);
                SqlCommand cmdExecute = reportQuery.GetExecutionQuery(conn);

                  conn.Open();
                // A null prepare command means there is nothing to run before the main command.
                if (cmdPrepare != null)
                    cmdPrepare.ExecuteNonQuery();

                cmdExecute.ExecuteNonQuery();
                conn.Close();


            }
        }
        
        /// <summary>
        /// Builds the batch that copies the contacts listed in CAM_ContactsForCampaign from
        /// view_CON_Contacts into the campaign. It runs through the helper overload that takes no
        /// connection string, and errors come back as DataLayerException.
        /// </summary>
        public static void ImportContactsFromTempTableToCampaign(int campaignId,  CampaignContactMapping mapping)
        {
            try
            {
                Trace.Write("Processing the ImportContactsFromTempTableToCampaign() data service.", className);

                SqlConnection conn;
                SqlCommand cmd;

                string sqlCommand = GetImportSQLCommand(campaignId, mapping);
                GetConnectionAndCommandForSQLCommand(sqlCommand, out conn, out cmd);

               

                conn.Open();

                int result = cmd.ExecuteNonQuery();
             
                conn.Close();
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
        }

        /// <summary>
        /// Builds the import batch for a report query and stores it through SetOutterQuery rather
        /// than returning it. Its FROM clause holds a {0} composite-format placeholder that this
        /// method leaves unfilled. The source of the rows therefore depends on what reportQuery
        /// does with the outer query.
        /// </summary>
        public static void GetImportSQLCommand(int campaignId, IReportQuery reportQuery,
            string databaseName, CampaignContactMapping mapping)
        {
            Trace.Write("Processing the GetImportSQLCommand() data service.", className);

            // City, TitleBefore, TitleAfter, FirstName, LastName, Phone, MobilePhone, Fax and
            // Email take the Street length, and DIC, ZIPCode and Sex take the ICO length. Notes
            // convert to text and SystemId to uniqueidentifier. IsIncluded and State are fixed at
            // 1, and the campaign id is an integer literal. The ORDER BY on Name and Lastname sets
            // the order of the inserted rows. Position is then id_Contact minus the campaign's
            // smallest id_Contact, so ids 501, 502, 503 give 0, 1, 2, counted over all of the
            // campaign's rows, not just the new ones.
            string sqlCommand = @"BEGIN TRAN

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
                            SELECT " +
                            GetSQLForField(mapping.IsNameMappedToField, mapping.Name, CampaignContactStringsMaximumLengths.Name) + " As [Name], " +
                            GetSQLForField(mapping.IsStreetMappedToField, mapping.Street, CampaignContactStringsMaximumLengths.Street) + " As Street, " +
                            GetSQLForField(mapping.IsCityMappedToField, mapping.City, CampaignContactStringsMaximumLengths.Street) + " As City, " +
                            GetSQLForField(mapping.IsCountryMappedToField, mapping.Country, CampaignContactStringsMaximumLengths.Country) + " As Country, " +
                            GetSQLForField(mapping.IsICOMappedToField, mapping.ICO, CampaignContactStringsMaximumLengths.ICO) + " As ICO, " +
                            GetSQLForField(mapping.IsDICMappedToField, mapping.DIC, CampaignContactStringsMaximumLengths.ICO) + " As DIC, " +
                            GetSQLForField(mapping.IsZIPCodeMappedToField, mapping.ZIPCode, CampaignContactStringsMaximumLengths.ICO) + " As ZIPCode, " +
                            GetSQLForField(mapping.IsTitleBeforeMappedToField, mapping.TitleBefore, CampaignContactStringsMaximumLengths.Street) + " As TitleBefore, " +
                            GetSQLForField(mapping.IsTitleAfterMappedToField, mapping.TitleAfter, CampaignContactStringsMaximumLengths.Street) + " As TitleAfter, " +
                            GetSQLForField(mapping.IsFirstNameMappedToField, mapping.FirstName, CampaignContactStringsMaximumLengths.Street) + " As FirstName, " +
                            GetSQLForField(mapping.IsLastNameMappedToField, mapping.LastName, CampaignContactStringsMaximumLengths.Street) + " As LastName, " +
                            GetSQLForField(mapping.IsSexMappedToField, mapping.Sex, CampaignContactStringsMaximumLengths.ICO) + " As Sex, " +
                            GetSQLForField(mapping.IsPhoneMappedToField, mapping.Phone, CampaignContactStringsMaximumLengths.Street) + " As Phone, " +
                            GetSQLForField(mapping.IsMobilePhoneMappedToField, mapping.MobilePhone, CampaignContactStringsMaximumLengths.Street) + " As MobilePhone, " +
                            GetSQLForField(mapping.IsFaxMappedToField, mapping.Fax, CampaignContactStringsMaximumLengths.Street) + " As Fax, " +
                            GetSQLForField(mapping.IsEmailMappedToField, mapping.Email, CampaignContactStringsMaximumLengths.Street) + " As Email, " +
                            GetSQLForField(mapping.IsClientNoteMappedToField, mapping.ClientNote, "text") + " As ContactNote, " +
                            GetSQLForField(mapping.IsCampaignNoteMappedToField, mapping.CampaignNote,  "text") + " As CampaignNote, " +
                            GetSQLForField(mapping.IsSourceMappedToField, mapping.Source, CampaignContactStringsMaximumLengths.Country) + " As Source, " +
                            GetSQLForField(mapping.IsSystemIdMappedToField, mapping.SystemId,  "uniqueidentifier") + " As SystemId,  1 As IsIncluded, 1  As State, " +
                            campaignId.ToString() + " As id_Campaign FROM {0} ORDER BY [Name] ASC, [Lastname] ASC " + @"
           DECLARE @FirstIdentity int

           SELECT @FirstIdentity = MIN(id_Contact)
           FROM CAM_Contact
           WHERE id_Campaign = " + campaignId.ToString() +
           @"

           UPDATE CAM_Contact
           SET Position = id_Contact - @FirstIdentity
           WHERE id_Campaign = " + campaignId.ToString() +
           
           @"

           IF @@ERROR <> 0 
           BEGIN
             ROLLBACK TRAN
           END
           ELSE
           BEGIN
            COMMIT TRAN
           END
          ";

           // The batch is only stored on reportQuery; nothing is executed here.
           reportQuery.SetOutterQuery(sqlCommand);
            
        }

        
        /// <summary>
        /// Returns the batch used by the temp-table import. Name is not taken from the mapping:
        /// rows with Type 1 use PrimaryHQName and other rows use Name. Only contacts whose id is in
        /// CAM_ContactsForCampaign are copied. Those whose id_Contact already appears as a non-null
        /// SystemId in this campaign are skipped. Positions are then set by
        /// proc_CAMPAIGN_SetPositions, and the literal \r\n puts that EXEC on its own line after
        /// the INSERT.
        /// </summary>
        public static string GetImportSQLCommand(int campaignId,  CampaignContactMapping mapping)
        {
            Trace.Write("Processing the GetImportSQLCommand() data service.", className);

            return @"BEGIN TRAN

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
                            SELECT 
                             CASE WHEN [Type] = 1 THEN [PrimaryHQName]  
                             ELSE  [Name]
                             END As [Name],
                            " +
                            GetSQLForField(mapping.IsStreetMappedToField, mapping.Street, CampaignContactStringsMaximumLengths.Street) + " As Street, " +
                            GetSQLForField(mapping.IsCityMappedToField, mapping.City, CampaignContactStringsMaximumLengths.Street) + " As City, " +
                            GetSQLForField(mapping.IsCountryMappedToField, mapping.Country, CampaignContactStringsMaximumLengths.Country) + " As Country, " +
                            GetSQLForField(mapping.IsICOMappedToField, mapping.ICO, CampaignContactStringsMaximumLengths.ICO) + " As ICO, " +
                            GetSQLForField(mapping.IsDICMappedToField, mapping.DIC, CampaignContactStringsMaximumLengths.ICO) + " As DIC, " +
                            GetSQLForField(mapping.IsZIPCodeMappedToField, mapping.ZIPCode, CampaignContactStringsMaximumLengths.ICO) + " As ZIPCode, " +
                            GetSQLForField(mapping.IsTitleBeforeMappedToField, mapping.TitleBefore, CampaignContactStringsMaximumLengths.Street) + " As TitleBefore, " +
                            GetSQLForField(mapping.IsTitleAfterMappedToField, mapping.TitleAfter, CampaignContactStringsMaximumLengths.Street) + " As TitleAfter, " +
                            GetSQLForField(mapping.IsFirstNameMappedToField, mapping.FirstName, CampaignContactStringsMaximumLengths.Street) + " As [FirstName], " +
                            GetSQLForField(mapping.IsLastNameMappedToField, mapping.LastName, CampaignContactStringsMaximumLengths.Street) + " As LastName, " +
                            GetSQLForField(mapping.IsSexMappedToField, mapping.Sex, CampaignContactStringsMaximumLengths.ICO) + " As Sex, " +
                            GetSQLForField(mapping.IsPhoneMappedToField, mapping.Phone, CampaignContactStringsMaximumLengths.Street) + " As Phone, " +
                            GetSQLForField(mapping.IsMobilePhoneMappedToField, mapping.MobilePhone, CampaignContactStringsMaximumLengths.Street) + " As [MobilePhone], " +
                            GetSQLForField(mapping.IsFaxMappedToField, mapping.Fax, CampaignContactStringsMaximumLengths.Street) + " As Fax, " +
                            GetSQLForField(mapping.IsEmailMappedToField, mapping.Email, CampaignContactStringsMaximumLengths.Street) + " As Email, " +
                            GetSQLForField(mapping.IsClientNoteMappedToField, mapping.ClientNote, "text") + " As ContactNote, " +
                            GetSQLForField(mapping.IsCampaignNoteMappedToField, mapping.CampaignNote,  "text") + " As CampaignNote, " +
                            GetSQLForField(mapping.IsSourceMappedToField, mapping.Source, CampaignContactStringsMaximumLengths.Country) + " As Source, " +
                           GetSQLForField(mapping.IsSystemIdMappedToField, mapping.SystemId,  "uniqueidentifier") + " As SystemId,  1 As IsIncluded, 1  As State, " +
                           campaignId.ToString() + @" As id_Campaign FROM view_CON_Contacts WHERE id_Contact IN ( SELECT [Id] FROM CAM_ContactsForCampaign ) AND id_Contact NOT IN ( SELECT SystemId FROM CAM_Contact WHERE id_Campaign = " +campaignId.ToString()+ " AND SystemId IS NOT NULL ) ORDER BY [Name] ASC\r\n"+
           @"           EXEC [proc_CAMPAIGN_SetPositions] " + campaignId.ToString() +@"

           IF @@ERROR <> 0 
           BEGIN
             ROLLBACK TRAN
           END
           ELSE
           BEGIN
            COMMIT TRAN
           END
          ";

        }

        /// <summary>
        /// Renders one string target column, and null or whitespace input gives NULL. A mapped
        /// value names a source column, so "Ulice" becomes LTRIM(RTRIM(CONVERT( nvarchar(n),
        /// [Ulice] ))), where n is the integer value of maxLen and any ] in the name is doubled. An
        /// unmapped value becomes a quoted constant inside the same trimmed CONVERT.
        /// </summary>
        public static string GetSQLForField(bool isMapped, string _value, CampaignContactStringsMaximumLengths maxLen)
        {
            // Trim is used only for the emptiness test; the value itself is used untrimmed below.
            if (_value == null || _value.Trim() == String.Empty)
                return "NULL";
            else
            {
                string _valStringReturn = String.Empty;

                if (isMapped)
                    _valStringReturn = "LTRIM(RTRIM(CONVERT( nvarchar(" + ((int)maxLen).ToString() + "), [" + _value.Replace("]", "]]") + "] )))";
                else
                {
                    _value = GetSQLValue(_value);
                    _valStringReturn = "LTRIM(RTRIM(CONVERT( nvarchar(" + ((int)maxLen).ToString() + "), " + _value + " )))";
                }

                return _valStringReturn;

            }
        }

        /// <summary>
        /// Renders a target column of a named SQL type without trimming, e.g. a mapped "Note" with
        /// "text" gives CONVERT( text, [Note]). Unmapped values are quoted as literals except when
        /// typeName is "int", where the value is inserted as typed, so an unmapped 5 gives CONVERT(
        /// int, 5).
        /// </summary>
        public static string GetSQLForField(bool isMapped, string _value, string typeName)
        {
            if (_value == null || _value.Trim() == String.Empty)
                return "NULL";

            if (isMapped)
                _value = "[" + _value.Replace("]", "]]") + "]";
            else if (typeName != "int")
                _value = GetSQLValue(_value);
            
            
            string _valStringReturn = "CONVERT( " + typeName + ", " + _value + ")";


            return _valStringReturn;

            
        }

        /// <summary>
        /// Builds a three-part name in the dbo schema, e.g. "Lists" and "Imp1" give
        /// [Lists].[dbo].[Imp1].
        /// </summary>
        private static string GetDataSourceName(string databaseName, string tableName)
        {
            return "[" + databaseName + "].[dbo].[" + tableName + "]";

        }

        /// <summary>
        /// Wraps a value in single quotes and doubles any inner quote so it reads as one T-SQL
        /// string literal, e.g. a'b becomes 'a''b'; null is returned unchanged.
        /// </summary>
        private static string GetSQLValue(string _value)
        {
            if (_value != null)
                _value = "'" + _value.Replace("'", "''") + "'";
            return _value;    
        }

        /// <summary>
        /// Bracket-quotes a name as one T-SQL identifier with ] doubled, e.g. "My]List" gives
        /// [My]]List]; null becomes [].
        /// </summary>
        public static string PatchSQLObjectIdentifier(string customName)
        {
            return "[" + (customName ?? String.Empty).Replace("]", "]]") + "]";
        }
        
	}
}
