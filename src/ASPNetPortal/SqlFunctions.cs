using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;

namespace ASPNetPortal {

public class SqlFunctions {

	/// <summary>
	/// Returns the passed DateTime object.
	/// </summary>
	/// <param name="time">DateTime object</param>
	/// <returns>DateTime object</returns>
	public static DateTime SqlDateTime(DateTime time) 
	{
		return time;
	}

	/// <summary>
	/// Converts DateTime to format accepted by SQL Server
	/// </summary>
	/// <param name="dt">DateTime which will be converted</param>
	/// <returns>String in YYYY-M-D format</returns>
	public static string DateTimeToSQL(DateTime dt) 
	{
		// Month and day are not zero-padded: 5 March 2024 gives "2024-3-5".
		return dt.Year + "-" + dt.Month + "-" + dt.Day;
	}

	
	/// <summary>
	/// Function for filter out any special search characters in SqlLike command 
	/// </summary>
	public static string FilterSearchedText(string searchedString)
	{
		string resultString = searchedString;

		// "[" must stay first, otherwise the brackets added for later characters would be wrapped
		// again.
		string[] characters = {"[", "'","%" ,"_", "-", "^", "/", ".", ";", "=", "~", "|", "<", ">", "@", "&", "*"};

		foreach(string ch in characters)
			if (resultString.IndexOf(ch) > -1)
				if (ch =="'")
					resultString = resultString.Replace(ch, ch + ch);
				else
					resultString = resultString.Replace(ch, "[" + ch + "]");
				
		return resultString;
	}


	/// <summary>
	/// Get SQL error and create own Exception
	/// </summary>
	/// <param name="ex">SqlException</param>
	public static void GetSqlErrors( SqlException ex )
	{
		string strMessage;
		strMessage  = "Main error severity: " + ex.Class.ToString() + "\n";
		strMessage += string.Format("Error #{0}: {1} on line {2}.\n", ex.Number, ex.Message, ex.LineNumber);
		strMessage += "\nDetailed error report follows: \n";
		foreach(SqlError er in ex.Errors)
		{
			strMessage += "Severity level: " + er.Class.ToString() + "\n";
			strMessage += "Line number: " + er.LineNumber.ToString() + "\n";
			strMessage += "Error number: " + er.Number.ToString() + "\n";
			strMessage += "SQL error code: " + er.State.ToString() + "\n";
			strMessage += "Procedure: " + er.Procedure + "\n";
			strMessage += "Description: " + er.Message + "\n\n";
		}
		throw new Exception (strMessage);
	}


    /// <summary>
    /// Get SQL Server is MSDE used information.
    /// </summary>
    public static bool IsMSDEUsed()
    {
        SqlConnection connection = Connections.Portal;
        SqlCommand command = new SqlCommand("proc_ADMIN_IsMSDEUsed", connection);
        command.CommandType = CommandType.StoredProcedure;
        SqlParameter parameter = new SqlParameter("@isUsed", SqlDbType.Int);
        parameter.Direction = ParameterDirection.Output;
        command.Parameters.Add(parameter);

        connection.Open();
        try
        {
            command.ExecuteNonQuery();
        }
        finally
        {
            connection.Close();
        }

        // A NULL output value is treated as false.
        if (!(parameter.Value is DBNull))
            return Convert.ToBoolean(parameter.Value);
        else
            return false;
    }
 }
} //namespace ASPNetPortal
