/*
 * Stores, lists, looks up and deletes countries through stored procedures. Most methods take their
 * connection from Connections.Portal inside a using block, so the connection is disposed when the
 * method ends. GetCountryIdByName instead gets its connection and command from
 * GetConnectionAndCommandForStoredProcedure, inherited from DataLayerService. The lookups return a
 * DataRow, or null when nothing matches. The checks and the delete return a bool.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Contacts.PublicEntities;
using ASPNetPortal;
using Talteria.CRM.Core.DataLayer;
using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.DataLayer
{
    internal class CountryDataServices:DataLayerService
    {
        #region static methods

        #region SaveCountry
        public static void SaveCountry(Country country)
        {
            // The using block disposes the connection even if ExecuteNonQuery throws, so no
            // explicit Close is needed.
            using (SqlConnection myConnection = Connections.Portal)
            {
                SqlCommand myCommand = new SqlCommand("proc_CON_SaveCountry", myConnection);
                myCommand.CommandType = CommandType.StoredProcedure;

                // An empty CountryId leaves @id_Country out of the call entirely, so the procedure
                // uses its own default for that parameter. Any other id is sent as given.
                if (country.CountryId != Guid.Empty)
                {
                    SqlParameter param = new SqlParameter("@id_Country", SqlDbType.UniqueIdentifier);
                    param.Value = country.CountryId;
                    myCommand.Parameters.Add(param);
                }

                SqlParameter param2 = new SqlParameter("@CountryName", SqlDbType.NVarChar, 50);
                param2.Value = country.CountryName;
                myCommand.Parameters.Add(param2);

                SqlParameter param3 = new SqlParameter("@IsActive", SqlDbType.Bit);
                param3.Value = country.IsActive;
                myCommand.Parameters.Add(param3);

                SqlParameter param4 = new SqlParameter("@ISOCODE3", SqlDbType.Char, 3);
                // The ISO code is upper-cased before saving, so "deu" is stored as "DEU". A null
                // ISOCODE3 throws here before any database call.
                param4.Value = country.ISOCODE3.ToUpper();
                myCommand.Parameters.Add(param4);

                myConnection.Open();
                myCommand.ExecuteNonQuery();
            }
        }
        #endregion

        #region GetCountries
        public static DataTable GetCountries(NullableBool isActive)
        {
            using (SqlConnection myConnection = Connections.Portal)
            {
                SqlDataAdapter myCommand = new SqlDataAdapter("proc_CON_GetCountries", myConnection);
                myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

                if (!isActive.IsNull)
                    myCommand.SelectCommand.Parameters.Add("@IsActive", SqlDbType.Bit).Value = isActive._Bool;

                DataSet ds = new DataSet();
                myCommand.Fill(ds);
                DataTable result = null;
                // The ds != null test can never fail, since ds was just created. Only the table
                // count decides between returning null and returning the first table.
                if (ds != null && ds.Tables.Count > 0)
                    result = ds.Tables[0];
                return result;
            }
        }
        #endregion

        #region DeleteCountry
        /// <summary>
        /// Deletes country if possible.
        /// </summary>
        /// <param name="idCountry">Country Id</param>
        /// <returns>
        /// True if the given country has been deleted; otherwise false.
        /// </returns>

        public static bool DeleteCountry(Guid idCountry)
        {
            using (SqlConnection myConnection = Connections.Portal)
            {
                SqlCommand sqlcommand = new SqlCommand("proc_CON_DeleteCountry", myConnection);
                sqlcommand.CommandType = CommandType.StoredProcedure;

                SqlParameter param = new SqlParameter("@IDCountry", SqlDbType.UniqueIdentifier);
                param.Value = idCountry;
                sqlcommand.Parameters.Add(param);

                // The procedure reports its outcome through this output bit rather than through a
                // row count. A delete it refuses therefore comes back as false, not as an
                // exception.
                SqlParameter resultParam = sqlcommand.Parameters.Add("@deleteSucceeded", SqlDbType.Bit);
                resultParam.Direction = ParameterDirection.Output;

                bool result = false;
                try
                {
                    myConnection.Open();
                    sqlcommand.ExecuteNonQuery();
                    // The output value is converted through its text form, "True" or "False". If
                    // the procedure leaves the output as DBNull, the text is empty, and
                    // Convert.ToBoolean throws a FormatException.
                    result = Convert.ToBoolean(sqlcommand.Parameters["@deleteSucceeded"].Value.ToString());
                    sqlcommand.Dispose();
                }
                finally
                {
                    myConnection.Close();
                }

                return result;
            }
        }


        #endregion

        #region GetCountryById

        /// <summary>
        /// Looks a country up by its Guid and returns the first row, or null when none is found.
        /// </summary>
        public static DataRow GetCountryById(Guid countryId)
        {
            using (SqlConnection myConnection = Connections.Portal)
            {
                SqlDataAdapter myCommand = new SqlDataAdapter("proc_CON_GetCountryById", myConnection);
                myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter param = new SqlParameter("@idCountry", SqlDbType.UniqueIdentifier);
                param.Value = countryId;
                myCommand.SelectCommand.Parameters.Add(param);

                DataSet ds = new DataSet();
                myCommand.Fill(ds);

                DataRow result = null;

                if (ds.Tables.Count>0 && ds.Tables[0].Rows.Count > 0)
                    result = ds.Tables[0].Rows[0];

                return result;
            }
        }
        #endregion

        #region GetCountryByISOCODE

        public static DataRow GetCountryByISOCODE(string isocode3)
        {
            using (SqlConnection myConnection = Connections.Portal)
            {
                SqlDataAdapter myCommand = new SqlDataAdapter("proc_CON_GetCountryByISOCode", myConnection);
                myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

                SqlParameter param = new SqlParameter("@ISOCODE3", SqlDbType.Char, 3);
                // Unlike SaveCountry, this method does not upper-case the code. Whether "deu"
                // matches "DEU" depends on how the database compares text.
                param.Value = isocode3;
                myCommand.SelectCommand.Parameters.Add(param);

                DataSet ds = new DataSet();
                myCommand.Fill(ds);

                DataRow result = null;

                if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    result = ds.Tables[0].Rows[0];

                return result;
            }
        }
        #endregion


        #region GetCountryIDByName
        /// <summary>
        /// Gets id_Country by name.
        /// </summary>
        /// <param name="name">Country name.</param>
        /// <returns>The id_Country returned by the stored procedure.</returns>
        public static NullableGuid GetCountryIdByName(string name)
        {
            SqlConnection connection;
            SqlCommand command;

            // Both connection and command are produced by the base-class helper for the named
            // procedure. The parameters are added afterwards.
            GetConnectionAndCommandForStoredProcedure("proc_CON_CheckExistenceOfImportedCountryByName", out connection, out command);

            command.Parameters.Add(new SqlParameter("@Country", SqlDbType.NVarChar, 50)).Value = name;

            SqlParameter param = new SqlParameter("@id_Country", SqlDbType.UniqueIdentifier);
            param.Direction = ParameterDirection.Output;
            command.Parameters.Add(param);

            connection.Open();
            NullableGuid  result;
            try
            {
                command.ExecuteNonQuery();
                // The output Guid is turned into text and passed to NullableGuid's string
                // constructor. How an unset output is represented depends on that constructor.
                result = new NullableGuid(param.Value.ToString());
            }
            finally
            {
                // This connection is not inside a using block. The finally block is what closes
                // it, even when ExecuteNonQuery throws.
                connection.Close();
            }

            return result;
        }
        #endregion

        #region ExistsCountryCode
        public static bool ExistsCountryCode(string isocode3)
        {
            using (SqlConnection myConnection = Connections.Portal)
            {
                SqlCommand myCommand = new SqlCommand("proc_CON_CountryISOCodeExists", myConnection);
                myCommand.CommandType = CommandType.StoredProcedure;

                myCommand.Parameters.Add(new SqlParameter("@ISOCODE3", SqlDbType.Char, 3)).Value = isocode3;
                myConnection.Open();
                int rowCount = 0;
                try
                {
                    // The procedure's scalar is taken as a row count. A null or non-numeric scalar
                    // makes int.Parse, or the ToString call before it, throw.
                    rowCount = int.Parse(myCommand.ExecuteScalar().ToString());
                }
                finally
                {
                    // close the connection
                    myConnection.Close();
                }
                // Any count above zero means the code exists. The count is not required to be
                // exactly 1.
                return (rowCount > 0);
            }
        }
        #endregion

        #endregion static methods

    }
}
