/*
 * Reads all business goals by running the stored procedure proc_ACT_GetAllBusinessGoals through an
 * adapter from DataLayerService and returns the first result table, tracing the call and its row
 * count under this class's name.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Data.SqlClient;

using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;

using Talteria.CRM.Core.DataLayer;
using Talteria.CRM.Core.Entities;
using Talteria.CRM.Core.Shared;


namespace Ixleria.Torlafen.Activities.DataLayer
{
    /// <summary>
    /// Contains the data services for the <see cref="BusinessGoal"/> entity.
    /// </summary>
    internal class BusinessGoalDataServices : DataLayerService {
        #region Constants
        /// <summary>
        /// Used as the category of both Trace.Write calls below.
        /// </summary>
        private const string className = "Ixleria.Torlafen.Activities.DataLayer.BusinessGoalDataServices";
        #endregion

        #region Public Routines
        /// <summary>
        /// Any SystemException raised while loading, including a missing result table, is rethrown
        /// wrapped in a DataLayerException.
        /// </summary>
        public static DataTable GetAllBusinessGoals() {
            try {
                Trace.Write("Processing the GetAllBusinessGoals() data service.", className);

                SqlConnection conn;
                SqlDataAdapter adapter;
                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllBusinessGoals", out conn, out adapter);

                // Fill the dataset with the records returned by issuing the query.
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                conn.Close();

                // Reports the row count of the same first table that is returned.
                Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
                return ds.Tables[0];

            } catch (SystemException ex) {
                throw new DataLayerException(ex);
            }
        }


        #endregion
    }
}
