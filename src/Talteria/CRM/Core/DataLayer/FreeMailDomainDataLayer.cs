using System.Data;
using System.Data.SqlClient;

namespace Talteria.CRM.Core.DataLayer
{
    /// <summary>
    /// Free mail domain data layer
    /// </summary>
    public class FreeMailDomainDataLayer
    {
        /// <summary>
        /// Returns all free mail domain.
        /// </summary>
        /// <returns></returns>
        public static DataSet GetAllFreeMailDomain()
        {
            // Returns every result set of proc_CORE_GetAllFreeMailDomain as tables in one DataSet.
            SqlConnection connection = ASPNetPortal.Connections.Portal;

            SqlDataAdapter adapter = new SqlDataAdapter("proc_CORE_GetAllFreeMailDomain", connection);
            adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
            DataSet ds = new DataSet();
            adapter.Fill(ds);
            return ds;
        }
    }
}
