/*
 * Wraps campaign stored procedures in static methods: check a campaign name exists, delete by id,
 * fetch by id, create, list all, and create a view for a campaign. Each method gets a connection
 * plus a command or adapter from the inherited helpers, binds typed parameters, runs the procedure
 * and closes the connection. The Fill-based methods read the first result table.
 * GetCampaignByPrimaryKey, CreateCampaign, ListAllCampaigns and CreateViewForCampaign rethrow
 * SystemException as DataLayerException. CampaignExists and DeleteCampaign let errors through
 * after closing the connection in finally.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Talteria.CRM.Core;
using TALTERIA.CRM.Core.Exceptions.Activities;
using Talteria.CRM.Core.DataLayer;

using Ixleria.Torlafen.Activities.Shared;

using ASPNetPortal.Components.Campaigns.Entities;

namespace ASPNetPortal.Components.Campaigns.DataLayer
{
    internal class CampaignDataServices : DataLayerService
    {
        /// <summary>
        /// Category string passed to Trace.Write so trace output from these methods can be grouped
        /// by class.
        /// </summary>
        private const string className = "ASPNetPortal.Components.Campaigns.DataLayer.CampaignDataServices"; 

        /// <summary>
        /// Returns true when the procedure's scalar result parses to a positive integer, e.g. "1"
        /// or "3" gives true and "0" gives false. A null scalar makes ToString throw and a
        /// non-numeric one makes Int32.Parse throw; neither is caught here.
        /// </summary>
        public static bool CampaignExists(string name)
		{
			//create the connection and the command
			SqlConnection conn;
			SqlCommand cmd;
			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_CampaignExists", out conn, out cmd);

			//add the input parameters
			cmd.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 100)).Value = name;
			
			//run the stored procedure returning the result
			conn.Open();			
            int result = 0;

            try
            {
                result = Int32.Parse(cmd.ExecuteScalar().ToString());
            }
            finally
            {
                // Closing in finally releases the connection even when the scalar read or the
                // parse throws.
                conn.Close();
            }
			
			return result > 0;
		}

        /// <summary>
        /// Runs the delete procedure for the given id and discards the affected row count, so an id
        /// that matches nothing raises no error here.
        /// </summary>
        public static void DeleteCampaign(int id)
		{
			//create the connection and the command
			SqlConnection conn;
			SqlCommand cmd;
			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_DeleteCampaign", out conn, out cmd);

			//add the input parameters
			cmd.Parameters.Add(new SqlParameter("@id", SqlDbType.Int)).Value = id;

			//run the stored procedure
			conn.Open();			
            try
            {
                cmd.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }			
		}

        /// <summary>
        /// Fills a DataSet from the by-id procedure and returns the first row of its first table;
        /// an empty table throws ItemNotFoundException.
        /// </summary>
        public static DataRow GetCampaignByPrimaryKey(int campaignId)        
        {
            try
            {
                Trace.Write("Processing the GetCampaignByPrimaryKey() data service.", className);

                SqlConnection conn;
                SqlDataAdapter adap;

                GetConnectionAndAdapterForStoredProcedure("proc_CAMPAIGN_GetCampaignById", out conn, out adap);
                SqlParameter p = new SqlParameter("@Id", SqlDbType.Int);
                p.Value = campaignId;
                adap.SelectCommand.Parameters.Add(p);

                DataSet ds = new DataSet();
                adap.Fill(ds);
                conn.Close();

                // A procedure that returns no result set makes Tables[0] throw
                // IndexOutOfRangeException, which the catch below wraps.
                DataTable tbl = ds.Tables[0];

                if (tbl == null || tbl.Rows.Count == 0)
                    throw new ItemNotFoundException();
                return tbl.Rows[0];
            }
            catch (SystemException e)
            {
                // Any SystemException from ADO.NET or the table indexing reaches callers wrapped
                // in DataLayerException.
                throw new DataLayerException(e);
            }
        }

        /// <summary>
        /// Sends the campaign's name and creator to the create procedure through the adapter's
        /// select command and returns the first row it yields. FillAdapterWithCampaignData runs
        /// before Fill so the parameters are bound when the procedure executes.
        /// </summary>
        public static DataRow CreateCampaign(Campaign createdCampaign)
        {
            try
            {
                Trace.Write("Processing the CreateCampaign() data service.", className);

                SqlConnection conn;
                SqlDataAdapter adap;

                GetConnectionAndAdapterForStoredProcedure("proc_CAMPAIGN_CreateCampaign", out conn, out adap);
                FillAdapterWithCampaignData(createdCampaign, adap);

                DataSet ds = new DataSet();
                adap.Fill(ds);
                conn.Close();

                DataTable tbl = ds.Tables[0];

                if (tbl == null || tbl.Rows.Count == 0)
                    throw new ItemNotFoundException();
                return tbl.Rows[0];
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
        }

        /// <summary>
        /// Returns the first result table as is; unlike the single-row lookups, an empty table is
        /// returned rather than rejected.
        /// </summary>
        public static DataTable ListAllCampaigns()
        {
            try
            {
                Trace.Write("Processing the ListAllCampaigns() data service.", className);

                SqlConnection conn;
                SqlDataAdapter adap;

                GetConnectionAndAdapterForStoredProcedure("proc_CAMPAIGN_GetAllCampaign", out conn, out adap);

                DataSet ds = new DataSet();
                adap.Fill(ds);
                conn.Close();

                DataTable tbl = ds.Tables[0];


                return tbl;
            }
            catch (SystemException e)
            {
                throw new DataLayerException(e);
            }
        }

        /// <summary>
        /// Runs the procedure with the campaign id and the view name, the latter as VarChar(500);
        /// nothing is returned to the caller.
        /// </summary>
        public static void CreateViewForCampaign(int campaignId, string viewName)
        {
            try
            {
                Trace.Write("Processing the CreateViewForCampaign() data service.", className);

                SqlConnection conn;
                SqlCommand cmd;

                GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_CreateViewForCampaign", out conn, out cmd);

                SqlParameter paramCampaignId = new SqlParameter("@IdCampaign", SqlDbType.Int);
                paramCampaignId.Value = campaignId;
                cmd.Parameters.Add(paramCampaignId);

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

        public static void FillAdapterWithCampaignData
            (Campaign campaign, SqlDataAdapter adapter)
        {
            // add the name parameter
            SqlParameter param = new SqlParameter
                ("@Name", SqlDbType.NVarChar, 100);
            param.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaign.Name);
            adapter.SelectCommand.Parameters.Add(param);

           
            SqlParameter paramCreatedBy = new SqlParameter("@CreatedBy", SqlDbType.NVarChar, 100);
            paramCreatedBy.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaign.CreatedBy);
            adapter.SelectCommand.Parameters.Add(paramCreatedBy);
           
        }
    }
}
