/*
 * Reads resource and sub-resource lookup data directly from SQL Server. Each method opens its own
 * connection from the portal connection string and runs one command. Using blocks dispose the
 * connection and the command on return, so calls share no state. Four methods run stored
 * procedures and return the first table of a filled DataSet; the two name lookups run a
 * parameterised SELECT and read a single value with ExecuteScalar.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace Pharma.Services
{
    public class ResourceServices
    {

        public static DataTable DBGetResources()
        {
            using (SqlConnection conn =
               new SqlConnection(ASPNetPortal.Connections.ConnectionString))
            {
                // The connection is opened before Fill, so Fill leaves it open and the using block
                // closes it. The returned DataTable is disconnected and stays usable afterwards.
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("proc_PHARMA_GetResources", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                    DataSet dataSet = new DataSet();
                    dataAdapter.Fill(dataSet);
                    // Tables[0] is the procedure's first result set; if the procedure returns
                    // none, indexing it throws.
                    return dataSet.Tables[0];
                }
            }

        }

        public static DataTable DBGetSubResources()
        {
            using (SqlConnection conn =
               new SqlConnection(ASPNetPortal.Connections.ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSubResources", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                    DataSet dataSet = new DataSet();
                    dataAdapter.Fill(dataSet);
                    return dataSet.Tables[0];
                }
            }

        }

        public static DataTable DBGetSubResourcesForResource(int idResource)
        {
            using (SqlConnection conn =
               new SqlConnection(ASPNetPortal.Connections.ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("proc_PHARMA_GetSubResourcesForResource", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    // The id is bound as the @idResource parameter, with its SQL type inferred
                    // from the int value.
                    cmd.Parameters.Add("@idResource", idResource);

                    SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                    DataSet dataSet = new DataSet();
                    dataAdapter.Fill(dataSet);
                    return dataSet.Tables[0];
                }
            }

        }

        public static DataTable DBGetResourceForSubResource(int idSubResource)
        {
            using (SqlConnection conn =
               new SqlConnection(ASPNetPortal.Connections.ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("proc_PHARMA_GetResourceForSubResource", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.Add("@idSubResource", idSubResource);

                    SqlDataAdapter dataAdapter = new SqlDataAdapter(cmd);
                    DataSet dataSet = new DataSet();
                    dataAdapter.Fill(dataSet);
                    return dataSet.Tables[0];
                }
            }

        }

        public static string DBGetResourceNameById(int idResource)
        {
            using (SqlConnection conn =
               new SqlConnection(ASPNetPortal.Connections.ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("SELECT value from PHARMA_ResourceList WHERE id_item = @idResource", conn))
                {
                    cmd.Parameters.Add("@idResource", idResource);
                    // ExecuteScalar returns the first column of the first row. It returns null
                    // when no row matches and DBNull when the column is NULL.
                    object resultfromdbobj = cmd.ExecuteScalar();
                    // Anything that is not a string, null and DBNull included, becomes
                    // string.Empty, so an unknown id and an empty name look the same to callers.
                    if (resultfromdbobj is string)
                        return Convert.ToString(resultfromdbobj);
                    else
                        return string.Empty;

                }

            }

        }

        public static string DBGetSubResourceNameById(int idSubResource)
        {
            using (SqlConnection conn =
               new SqlConnection(ASPNetPortal.Connections.ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("SELECT value from PHARMA_SubResourceList WHERE id_item = @idSubResource", conn))
                {
                    cmd.Parameters.Add("@idSubResource", idSubResource);
                    object resultfromdbobj = cmd.ExecuteScalar();
                    // Same handling as DBGetResourceNameById, against the sub-resource list: no
                    // match or a NULL value gives string.Empty.
                    if (resultfromdbobj is string)
                        return Convert.ToString(resultfromdbobj);
                    else
                        return string.Empty;

                }

            }

        }

    }

}
