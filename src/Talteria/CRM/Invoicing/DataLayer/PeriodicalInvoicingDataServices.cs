/*
 * Runs the database steps of periodical invoicing, each through one stored procedure on a
 * Connections.Portal connection held in a using block, so the connection is disposed when the
 * method returns or throws. One method reads a table of periodical invoicing records, one creates
 * an invoicing from a periodical id and reports the new id through an output parameter, and one
 * stores an email message for an invoicing. The creation step's output and the email step's input
 * share the parameter name @InvoicingId.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;

namespace Talteria.CRM.Invoicing.DataLayer
{
	public class PeriodicalInvoicingDataServices
	{
		public static DataTable GetPeriodicalInvoicingForSending()
		{
            using (SqlConnection connection = Connections.Portal)
            {
            
			    SqlDataAdapter adapter = new SqlDataAdapter("proc_INV_GetPeriodicalInvoicingForSending",connection);
			    adapter.SelectCommand.CommandType = CommandType.StoredProcedure;

			    DataSet set = new DataSet();
			    adapter.Fill(set);
			    // The DataTable is disconnected, so it stays usable after the using block disposes
			    // the connection.
			    return  set.Tables[0];
            }
		}

		public static int CreateOneTimeInvoicigByPeriodicalInvoicing(int idPeriodicalInvoicing)
		{
            using (SqlConnection connection = Connections.Portal)
            {
                SqlCommand command = new SqlCommand("proc_INV_CreateInvoicingByTemplate", connection);
                command.CommandType = CommandType.StoredProcedure;
                SqlParameter param = new SqlParameter("@IDPeriodicalInvoicing", SqlDbType.Int);
                param.Value = idPeriodicalInvoicing;
                command.Parameters.Add(param);

                SqlParameter retVal = command.Parameters.Add("@InvoicingId", SqlDbType.Int);
                retVal.Direction = ParameterDirection.Output;
                int res = -1;
                try
                {
                    connection.Open();
                    command.ExecuteNonQuery();
                    // Output parameters are filled only after the command has run, so the value is
                    // read after ExecuteNonQuery; a DBNull output turns into an empty string,
                    // which Convert.ToInt32 rejects with a FormatException.
                    res = Convert.ToInt32(command.Parameters["@InvoicingId"].Value.ToString());
                    command.Dispose();
                }
                finally
                {
                    // Closing in finally frees the connection when execution or conversion throws;
                    // the exception still reaches the caller.
                    connection.Close();
                }
                return res;
            }
		}

        public static void PrepareInvoicingEmailMessage(int idPeriodicalInvoicing, int idInvoicing, string emailMessageBody, string emailMessageSubject, string recipient, bool isInternalInvoice)
        {
            using (SqlConnection connection = Connections.Portal)
            {
                SqlCommand command = new SqlCommand("proc_INV_PrepareInvoicingEmailMessage", connection);
                command.CommandType = CommandType.StoredProcedure;

                SqlParameter param = new SqlParameter("@IDPeriodicalInvoicing", SqlDbType.Int);
                param.Value = idPeriodicalInvoicing;
                command.Parameters.Add(param);

                SqlParameter param2 = new SqlParameter("@InvoicingId", SqlDbType.Int);
                param2.Value = idInvoicing;
                command.Parameters.Add(param2);

                SqlParameter param3 = new SqlParameter("@EmailMessage", SqlDbType.NText);
                param3.Value = emailMessageBody;
                command.Parameters.Add(param3);

                // Size caps what is sent: a subject longer than 500 characters reaches the
                // procedure cut to its first 500, and the recipient below is likewise cut to 100.
                SqlParameter param4 = new SqlParameter("@EmailMessageSubject", SqlDbType.NVarChar, 500);
                param4.Value = emailMessageSubject;
                command.Parameters.Add(param4);

                SqlParameter param5 = new SqlParameter("@Recipient", SqlDbType.NVarChar, 100);
                param5.Value = recipient;
                command.Parameters.Add(param5);

                SqlParameter param6 = new SqlParameter("@IsInternalInvoice", SqlDbType.Bit);
                param6.Value = isInternalInvoice;
                command.Parameters.Add(param6);

                connection.Open();
                try
                {
                    command.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw ex;
                }
                finally
                {
                    connection.Close();
                }
            }
        }
	}
}
