using System;
using System.Data;
using System.Data.SqlClient;

using Ixleria.Torlafen.Contacts.Support;
using Ixleria.Torlafen.Contacts.PublicEntities;
using System.Collections;

using ASPNetPortal;

namespace Contacts.datalayer
{
	/// <summary>
	/// Classe d'accès a la table des clés d'adresses
	/// </summary>
	public class AddressKeyDataLayer
	{
		#region Méthodes

		/// <summary>
		/// Récupère toutes les AdressKeys (utilisées lors de l'import)
		/// </summary>
		/// <returns>Un DataTable correspondant à toutes les AdressKeys</returns>
		public static DataTable GetAllAddressKeys()
		{
			// Fills the first result set of the stored procedure; if the procedure returns no
			// result set, Tables[0] throws.
			SqlConnection conn = Connections.Portal;
			SqlDataAdapter da = new SqlDataAdapter("proc_CON_GetAddressKeys", conn);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataSet ds = new DataSet();
			da.Fill(ds);
			return ds.Tables[0];
		}

		/// <summary>
		/// Same shape as GetAllAddressKeys but reads the display list from its own procedure.
		/// </summary>
		public static DataTable GetAllDisplayAddressKeys()
		{
			SqlConnection conn = Connections.Portal;
			SqlDataAdapter da = new SqlDataAdapter("proc_CON_GetAllDisplayAddressKeys", conn);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			DataSet ds = new DataSet();
			da.Fill(ds);
			return ds.Tables[0];
		}

		/// <summary>
		/// Met toutes les AddressKey actives
		/// </summary>
		public static void ActiveAllAddressKeys(Hashtable addressKeys)
		{
			// The connection is opened once and reused for every key; the finally block closes it
			// even if one execution fails, leaving earlier keys already activated.
			SqlConnection conn = Connections.Portal;
			SqlCommand com = new SqlCommand("proc_CON_ActiveAddressKey", conn);
			com.CommandType = CommandType.StoredProcedure;
			conn.Open();

			try
			{
				// One parameter is created and its value overwritten per key, so each call sends
				// only the current key. Keys longer than 50 characters are cut to fit the
				// parameter size.
				com.Parameters.Add(new SqlParameter("@AddressKey", SqlDbType.NVarChar, 50));
			
				// Only the Hashtable keys are used; its values are ignored, and an empty table
				// executes nothing.
				foreach (String key in addressKeys.Keys)
				{
					com.Parameters["@AddressKey"].Value = key;

					com.ExecuteNonQuery();
				}
			}
			finally
			{
				conn.Close();
			}
		}

		#endregion
	}
}
