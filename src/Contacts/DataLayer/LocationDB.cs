/*
 * Finds locations by the start of a ZIP code or of a city name. Each method appends a '%' wildcard
 * to the typed text, runs a stored procedure through a data adapter on the portal connection, and
 * returns the first table of the result.
 */
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;

namespace Contacts.DataLayer
{
    public class LocationDB
    {
        public static DataTable ListLocationForZIPCode(string zipCodePart)
        {
            SqlDataAdapter myCommand = new SqlDataAdapter("proc_CON_ListLocationByZIPCode", Connections.Portal);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter paramZipCodeSearchFilter = new SqlParameter("@ZIPCodeSearchFilter", SqlDbType.NVarChar, 20);
            // The input "803" is sent as "803%", which matches every ZIP code beginning with 803
            // when the procedure compares with LIKE. The parameter holds 20 characters, so longer
            // input is cut off.
            paramZipCodeSearchFilter.Value = zipCodePart + "%";
            myCommand.SelectCommand.Parameters.Add(paramZipCodeSearchFilter);
            DataSet ds = new DataSet();
            // Fill opens the connection itself if it is closed, and closes it again afterwards.
            myCommand.Fill(ds);

            // Tables[0] throws if the procedure returns no result set at all.
            return ds.Tables[0];
        }
        
        public static DataTable ListLocationForCity(string cityPart)
        {
            SqlDataAdapter myCommand = new SqlDataAdapter("proc_CON_ListLocationByCity", Connections.Portal);
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
            SqlParameter paramZipCodeSearchFilter = new SqlParameter("@CitySearchFilter", SqlDbType.NVarChar, 200);
            // The city filter follows the same prefix rule as the ZIP search but allows 200
            // characters. An input of "Ber" is sent as "Ber%".
            paramZipCodeSearchFilter.Value = cityPart + "%";
            myCommand.SelectCommand.Parameters.Add(paramZipCodeSearchFilter);
            DataSet ds = new DataSet();
            myCommand.Fill(ds);

            return ds.Tables[0];
        }
    }
}
