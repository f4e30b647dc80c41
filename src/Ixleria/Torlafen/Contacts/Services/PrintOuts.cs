using System;
using System.Data;
using System.Data.SqlClient;
using ASPNetPortal;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Search = Ixleria.Torlafen.Contacts.PublicEntities.Search;

namespace Ixleria.Torlafen.Contacts.Services
{
	/// <summary>
	/// Stored print-outs: a named search of contacts whose list, records, labels or envelopes are printed.
	/// </summary>
	public class PrintOuts
	{
		/// <summary>The print-out of that id; null when there is none.</summary>
		public static PrintOut GetPrintOutById(Guid idPrintOut)
		{
			SqlDataAdapter adapter = new SqlDataAdapter("proc_CON_GetPrintOutById", Connections.TorlafenContacts);
			adapter.SelectCommand.CommandType = CommandType.StoredProcedure;
			adapter.SelectCommand.Parameters.Add(new SqlParameter("@id_PrintOut", SqlDbType.UniqueIdentifier)).Value = idPrintOut;
			DataTable table = new DataTable();
			adapter.Fill(table);
			return table.Rows.Count == 0 ? null : PrintOut.Translate(table.Rows)[0];
		}

		/// <summary>
		/// The contacts the print-out's search finds: firms or persons as its example is, all contacts otherwise;
		/// its operator AND wants every field given to match.
		/// </summary>
		public static IBasicContactWithName[] FindContacts(PrintOut printOut)
		{
			Search.Type type = string.Compare(printOut.Operator, "AND", true) == 0 ? Search.Type.And : Search.Type.Common;
			IBasicContactSearchExample example = printOut.SearchCriteria;
			if (example is IBasicFirmSearchExample)
				return Contacts.FindFirmsByExample((IBasicFirmSearchExample)example, type, null);
			if (example is IBasicPersonSearchExample)
				return Contacts.FindPersonsByExample((IBasicPersonSearchExample)example, type, null);
			return Contacts.FindContactsByExample(example, type, null);
		}
	}
}
