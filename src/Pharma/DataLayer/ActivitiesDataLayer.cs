/*
 * Reads the event result types from the portal database through a stored procedure, optionally
 * filtered by an active flag, and returns them as one table.
 */
using System.Data;
using System.Data.SqlClient;
using Ixleria.Torlafen.Activities.Shared;
using Pharma.Entities;

namespace Pharma.DataLayer
{
    public class ActivitiesDataLayer
    {
        public static DataTable GetEventResultTypes(NullableBoolean isActive)
        {
            using (SqlConnection cnn = ASPNetPortal.Connections.Portal)
            {
                SqlDataAdapter da = new SqlDataAdapter("proc_PHARMA_GetEventResultTypes", cnn);
                da.SelectCommand.CommandType = CommandType.StoredProcedure;

                // A null isActive sends no @IsActive parameter at all, so no filter value reaches
                // the procedure.
                if (!isActive.IsNull)
                    da.SelectCommand.Parameters.Add("@IsActive", SqlDbType.Bit).Value = isActive.ToBoolean();

                DataSet ds = new DataSet();
                da.Fill(ds);
                // Only the first result set is returned; any further tables from the procedure are
                // dropped.
                return ds.Tables[0];
            }
        }
    }
}
