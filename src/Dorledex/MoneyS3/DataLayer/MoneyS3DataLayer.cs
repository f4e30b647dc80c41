/*
 * Looks up one contact's partner code by reading a caller-named column from the UserField row
 * whose trimmed ExternalId equals the contact Guid's text, and returns it trimmed or as an empty
 * string.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;

namespace Dorledex.MoneyS3.DataLayer
{
    public class MoneyS3DataLayer
    {
        public static string GetKodPartnByContactId(Guid idContact,string UFRelatedFieldName)
        {
            // A null name, or one with anything besides letters, digits and underscores in
            // optional brackets such as [Kod_1], returns empty without running a query.
            if (UFRelatedFieldName == null || !Regex.IsMatch(UFRelatedFieldName, @"^\[?[A-Za-z0-9_]+\]?$"))
                return string.Empty;

            SqlConnection con = ASPNetPortal.Connections.Portal;
            SqlDataAdapter cmd = new SqlDataAdapter("SELECT RTRIM(LTRIM("+UFRelatedFieldName+")) AS KodPartnera FROM [dbo].UserField WHERE RTRIM(LTRIM(ExternalId)) = @id_Contact", con);
            cmd.SelectCommand.CommandTimeout=9999;
            cmd.SelectCommand.Parameters.Add("@id_Contact",SqlDbType.NVarChar,50).Value=idContact.ToString().Trim();
            DataTable dt=new DataTable();
            cmd.Fill(dt);

            try
            {
                // When no row matches, Rows[0] throws and the catch turns that into an empty
                // string.
                return dt.Rows[0]["KodPartnera"].ToString().Trim();
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
