/*
 * Wraps the portal database's invoicing stored procedures as static calls that keep no state
 * between them. Readers build a SqlDataAdapter on Connections.Portal and fill a new DataTable or
 * DataSet. Writers build a SqlCommand, open its connection, execute it and close it in a finally
 * block. Optional values are sent only when they pass a guard, such as a positive id, a non-empty
 * Guid or a set date; otherwise the parameter is left out of the call. Decimal strings have commas
 * swapped for dots before they are sent.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using ASPNetPortal;
using Ixleria.Torlafen.Contacts.Support;

namespace TALTERIA.CRM.ABRA.Services
{
	/// <summary>
	/// Holds no fields, and every method builds its own command or adapter for each call.
	/// </summary>
	public class Invoicing
	{
		/// <summary>Aktualizuje danou fakturu</summary>
		public static void EditInvoiceStatus(int invoicingId, int statusID)
		{
			// Sets the invoice given by invoicingId, sent as @InvoiceID, to statusID with one
			// non-query call.
			SqlConnection   conn = Connections.Portal;
			SqlCommand      cmd = new SqlCommand("proc_ABRA_EditInvoiceStatus", conn);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add("@InvoiceID", SqlDbType.Int).Value = invoicingId;
			cmd.Parameters.Add("@StatusID", SqlDbType.Int).Value = statusID;

			// The connection is opened before the try, so a failure to open propagates without
			// reaching the finally block.
			cmd.Connection.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

        public static DataTable GetInternalInvoices()
        {
            // Fill opens and closes the adapter's connection itself when that connection is
            // closed, so no explicit Open is needed here. The procedure's result decides the
            // columns.
            SqlDataAdapter  da = new SqlDataAdapter("proc_ABRA_GetInternalInvoices", Connections.Portal);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

        public static DataTable GetEmptyInvoices()
        {
            // Same pattern as GetInternalInvoices, for proc_ABRA_GetEmptyInvoices, and no
            // parameters are sent.
            SqlDataAdapter da = new SqlDataAdapter("proc_ABRA_GetEmptyInvoices", Connections.Portal);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;

            DataTable dt = new DataTable();
            da.Fill(dt);
            return dt;
        }

		/// <summary>Vrací všechny Invoicingy</summary>
		public static DataTable GetAllInvoices()
		{
			// The table holds every row the procedure yields, and it is empty when the procedure
			// yields none.
			SqlDataAdapter  da = new SqlDataAdapter("proc_ABRA_GetAllInvoices", Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataTable dt = new DataTable();
			da.Fill(dt);
			return dt;
		}

		public static DataTable GetAllCycleInvoicing()
		{
			// Unlike most procedures here, this name has no proc_ABRA_ prefix, and it takes no
			// parameters.
			SqlDataAdapter  da = new SqlDataAdapter("GetAllCycleInvoicing", Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataTable dt = new DataTable();
			da.Fill(dt);
			return dt;			
		}

		public static Guid GetContactIDFromInvocingID(int Id)
		{
			// Returns the first column of the first row as a Guid, or Guid.Empty when no row comes
			// back.
			SqlDataAdapter da = new SqlDataAdapter("GetContactIDFromInvocingID", Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@InvocingID", SqlDbType.Int).Value	= Id;

			DataTable dt = new DataTable();
			da.Fill(dt);

			// The value is parsed from its text, so a GUID column works. A DBNull value turns into
			// an empty string, and new Guid("") throws FormatException.
			if (dt.Rows.Count > 0) return new Guid(dt.Rows[0][0].ToString());
			else return Guid.Empty;

		}

		/// <summary>Vrací data periodického fakturační systému pro danou firmu</summary>
		/// <param name="idFirm">Id firmy</param>
		/// <returns>Vrací data periodického fakturační systému pro danou firmu</returns>
		public static DataTable GetInvoicingByFirm(Guid idFirm, bool isActive)
		{
			// Fetches the invoicing rows for one firm, filtered by isActive sent as @Active.
			SqlDataAdapter da = new SqlDataAdapter("proc_ABRA_GetInvoicingByFirm", Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.Parameters.Add("@IdFirm", SqlDbType.UniqueIdentifier).Value	= idFirm;
			da.SelectCommand.Parameters.Add("@Active", SqlDbType.Bit).Value					= isActive;

			DataTable dt = new DataTable();
			// The columns are declared before Fill so that their types are fixed. Fill matches
			// result columns to them by name and appends any result column not listed here.
			// Columns added without a type, such as Note and Amount, hold strings.
			dt.Columns.Add("Id", typeof(int));
			dt.Columns.Add("CompanyID", typeof(int));
			dt.Columns.Add("UserID", typeof(int));
			dt.Columns.Add("ProjectID", typeof(int));
			dt.Columns.Add("DateFrom", typeof(DateTime));
			dt.Columns.Add("DateTo", typeof(DateTime));
			dt.Columns.Add("Cycle", typeof(int));
			dt.Columns.Add("Note");
			dt.Columns.Add("Amount");
			dt.Columns.Add("Active", typeof(bool));
			dt.Columns.Add("Text");
			dt.Columns.Add("NumberOfOrder");
			// TotalPrice is a double whose DefaultValue of 0 applies to rows that get no value for
			// it.
			dt.Columns.Add("TotalPrice", typeof(double)).DefaultValue = 0;
			dt.Columns.Add("Currency");
			dt.Columns.Add("DateOfSending", typeof(DateTime));
			dt.Columns.Add("SendInfo", typeof(bool));
			dt.Columns.Add("IDFromAbra");
			dt.Columns.Add("Contact", typeof(int));
			dt.Columns.Add("CXIdHq", typeof(Guid));
			dt.Columns.Add("CXContactPersonId", typeof(Guid));
			dt.Columns.Add("CXUserId", typeof(Guid));
			dt.Columns.Add("Person");
			dt.Columns.Add("IsPeriodicalInvoicingActive", typeof(bool));
			dt.Columns.Add("StatusID", typeof(int));
			dt.Columns.Add("StatusName", typeof(string));

			da.Fill(dt);

			return dt;
		}

		/// <summary>Přidá službu (periodického fakturační systému)</summary>
		/// <param name="userId">Id uživatele, který toto vyřizuje</param>
		/// <param name="projectId">Id projektu/služby</param>
		/// <param name="dateFrom">Cena od</param>
		/// <param name="dateSince">Cena do</param>
		/// <param name="cycle">Časový úsek v měsícové (opakovaní faktury jednou za X měsíců)</param>
		/// <param name="active">Je služba aktivní</param>
		/// <param name="isPeriodicalInvoiceActive">Je aktivní generování faktur</param>
		public static int AddInvoicing(int userId, int projectId, DateTime dateFrom, DateTime dateSince, int cycle, bool active, string text, string numberOfOrder, string totalPrice, string currency, Guid idHq, Guid idPerson, NullableDateTime dateOfSending, bool isPeriodicalInvoiceActive, int invoicingTypeID, int authorizedPersonID, int statusID)
		{
			// Creates a periodic invoicing record and returns the scalar the procedure selects,
			// converted with Convert.ToInt32.
			SqlConnection	conn	= Connections.Portal;
			SqlCommand		cmd		= new SqlCommand("proc_ABRA_AddInvoicing", conn);
			cmd.CommandType			= CommandType.StoredProcedure;
			cmd.Parameters.Add("@CXUserID",		SqlDbType.Int).Value	= userId;
			cmd.Parameters.Add("@ProjectID",	SqlDbType.Int).Value	= projectId;
			cmd.Parameters.Add("@DateFrom",		SqlDbType.DateTime).Value	= dateFrom;
			cmd.Parameters.Add("@DateTo",		SqlDbType.DateTime).Value	= dateSince;
			cmd.Parameters.Add("@IsPeriodicalInvoiceActive", SqlDbType.Bit).Value	= isPeriodicalInvoiceActive;

			// A cycle of 0 or less leaves @Cycle out of the call instead of sending it.
			if (cycle > 0) cmd.Parameters.Add("@Cycle", SqlDbType.Int).Value	= cycle;
			cmd.Parameters.Add("@Active", SqlDbType.Bit).Value					= active;
			cmd.Parameters.Add("@Text", SqlDbType.NVarChar, 500).Value			= text;
			cmd.Parameters.Add("@NumberOfOrder", SqlDbType.NVarChar, 50).Value	= numberOfOrder;
			// The price stays a string with commas turned into dots, so "1234,50" is sent as
			// "1234.50". A null totalPrice throws NullReferenceException here, before any database
			// work.
			cmd.Parameters.Add("@TotalPrice", SqlDbType.NVarChar, 200).Value	= totalPrice.Replace(",", ".");
			cmd.Parameters.Add("@Currency", SqlDbType.NVarChar, 10).Value		= currency;

			// Guid.Empty means no contact person, and @CXContactPersonId is then left out.
			if(idPerson != Guid.Empty)
				cmd.Parameters.Add("@CXContactPersonId", SqlDbType.UniqueIdentifier).Value	= idPerson;

			cmd.Parameters.Add("@CXIdHq", SqlDbType.UniqueIdentifier).Value	= idHq ;

			// Only a date other than NullableDateTime.Null is sent as @DateOfSending.
			if(dateOfSending != NullableDateTime.Null)
				cmd.Parameters.Add("@DateOfSending", SqlDbType.DateTime).Value	= dateOfSending.GetDateTime;

			cmd.Parameters.Add("@InvoicingTypeID", SqlDbType.Int).Value	= invoicingTypeID ;
			
			// An id of 0 or less leaves @AuthorizedPersonID and @StatusID out of the call.
			if (authorizedPersonID > 0)	cmd.Parameters.Add("@AuthorizedPersonID", SqlDbType.Int).Value	= authorizedPersonID;
			if (statusID > 0) cmd.Parameters.Add("@StatusID", SqlDbType.Int).Value = statusID;

			int result = -1;

			cmd.Connection.Open();
			try
			{
				// ExecuteScalar returns the first column of the first row. Convert.ToInt32 gives 0
				// for a null result and throws InvalidCastException for DBNull.
				result = Convert.ToInt32(cmd.ExecuteScalar());
			}
			finally
			{
				cmd.Connection.Close();
			}

			return result;
		}

		/// <summary>Upraví službu (periodického fakturační systému)</summary>
		/// <param name="id">Id periodické služby</param>
		/// <param name="userId">Id uživatele, který toto vyřizuje</param>
		/// <param name="dateFrom">Cena od</param>
		/// <param name="dateSince">Cena do</param>
		/// <param name="cycle">Časový úsek v měsícové (opakovaní faktury jednou za X měsíců)</param>
		/// <param name="isPeriodicalInvoicingActive">Je aktivní generování faktur</param>
		public static void UpdatePeriodicalInvoicing(int id, int userId, DateTime dateFrom, DateTime dateSince, int cycle, string text, string numberOfOrder, string totalPrice, string currency, NullableDateTime dateOfSending, bool isPeriodicalInvoicingActive, int invoicingTypeID, int authorizedPersonID, int statusID)
		{
			// Uses the same parameter mapping as AddInvoicing, for an existing record given by
			// @ID, but does not send @Active, @CXIdHq or @CXContactPersonId.
			SqlConnection	conn	= Connections.Portal;
			SqlCommand		cmd		= new SqlCommand("proc_ABRA_UpdatePeriodicalInvoicing", conn);
			cmd.CommandType			= CommandType.StoredProcedure;
			cmd.Parameters.Add("@ID",			SqlDbType.Int).Value		= id;
			cmd.Parameters.Add("@CXUserID",		SqlDbType.Int).Value		= userId;
			cmd.Parameters.Add("@DateFrom",		SqlDbType.DateTime).Value	= dateFrom;
			cmd.Parameters.Add("@DateTo",		SqlDbType.DateTime).Value	= dateSince;
			cmd.Parameters.Add("@IsPeriodicalInvoicingActive", SqlDbType.Bit).Value	= isPeriodicalInvoicingActive;

			if (cycle > 0) cmd.Parameters.Add("@Cycle", SqlDbType.Int).Value	= cycle;
			cmd.Parameters.Add("@Text", SqlDbType.NVarChar, 500).Value			= text;
			cmd.Parameters.Add("@NumberOfOrder", SqlDbType.NVarChar, 50).Value	= numberOfOrder;
			// Uses the same comma-to-dot conversion as AddInvoicing, so "99,9" becomes "99.9".
			cmd.Parameters.Add("@TotalPrice", SqlDbType.NVarChar, 200).Value	= totalPrice.Replace(",", ".");
			cmd.Parameters.Add("@Currency", SqlDbType.NVarChar, 10).Value		= currency;
			if(dateOfSending != NullableDateTime.Null)
				cmd.Parameters.Add("@DateOfSending", SqlDbType.DateTime).Value	= dateOfSending.GetDateTime;
			cmd.Parameters.Add("@InvoicingTypeID", SqlDbType.Int).Value			= invoicingTypeID;
			if (authorizedPersonID > 0) cmd.Parameters.Add("@AuthorizedPersonID", SqlDbType.Int).Value = authorizedPersonID;
			if (statusID > 0) cmd.Parameters.Add("@StatusID", SqlDbType.Int).Value = statusID;

			cmd.Connection.Open();
			try
			{
				// Nothing is returned, and the number of rows the update touched is not checked.
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

		/// <summary>Vrací všechny firmy z ABRA databáze (pro interní slinkování)</summary>
		public static DataTable GetAllAbraContacts()
		{
			// Lists the ABRA firms through a parameterless procedure.
			SqlDataAdapter  da = new SqlDataAdapter("proc_ABRA_GetAllAbraContacts", Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			DataTable dt = new DataTable();
			da.Fill(dt);
			return dt;
		}

		/// <summary>Vrací všechny firmy z Torlafen a ABRA databáze pro výpis v TORLAFEN (pro interní slinkování)</summary>
		public static DataTable GetAbraTorlafenMergedContactsV2(string firmsFilter)
		{
			SqlDataAdapter da = new SqlDataAdapter("proc_ABRA_GetAbraTorlafenMergedContactsV2", Connections.Portal);
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			// The filter is typed NVarChar of size 20, so longer strings are cut to 20 characters
			// when sent.
			da.SelectCommand.Parameters.Add(new SqlParameter("@FirmsFilter", SqlDbType.NVarChar, 20)).Value 
				= firmsFilter;

			DataTable dt = new DataTable();
			da.Fill(dt);			
			
			return dt;
		}


		/// <summary>Slinkuje firmy z ABRA databáze a CK-Contact databázi</summary>
		/// <param name="idTorlafen">Id firmy ve Torlafen</param>
		/// <param name="idAbra">Kód odběratele z ABRA (sloupec 'Kod')</param>
		public static void MergeTorlafenWithAbra(int idTorlafen, string idAbra, Guid idContact)
		{
			// Links a Torlafen firm id, an ABRA customer code and a contact Guid in one procedure
			// call.
			SqlCommand cmd = new SqlCommand("proc_ABRA_MergeTorlafenWithAbra", Connections.Portal);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@IdTorlafen", SqlDbType.Int)).Value		= idTorlafen;
			cmd.Parameters.Add(new SqlParameter("@IdAbra", SqlDbType.NVarChar, 50)).Value = idAbra;
			cmd.Parameters.Add(new SqlParameter("@IdContact", SqlDbType.UniqueIdentifier)).Value = idContact;

			cmd.Connection.Open();
			
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Connection.Close();
			}
		}


		/// <summary>Zruší slinkování firem z ABRA databáze a CK-Contact databáze</summary>
		/// <param name="idTorlafen">Id firmy ve Torlafen</param>
		/// <param name="idAbra">Kód odběratele z ABRA (sloupec 'Kod')</param>
		public static void UnMergeTorlafenWithAbra(int idTorlafen, string idAbra)
		{
			// Undoes MergeTorlafenWithAbra for a firm and ABRA code pair, and sends no contact
			// Guid.
			SqlCommand cmd = new SqlCommand("proc_ABRA_UnMergeTorlafenWithAbra", Connections.Portal);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@IdTorlafen", SqlDbType.Int)).Value		= idTorlafen;
			cmd.Parameters.Add(new SqlParameter("@IdAbra", SqlDbType.NVarChar, 50)).Value = idAbra;

			cmd.Connection.Open();
			
			try
			{
				cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

		public static DataTable GetAbraContactsForMerge()
		{
			// Passing an empty array makes the other overload leave @ExcludedIds out entirely.
			return GetAbraContactsForMerge(new int[0]);
		}

		public static DataTable GetAbraContactsForMerge(int[] excludedIds)
		{
			SqlDataAdapter Da = new SqlDataAdapter("proc_ABRA_GetAbraContactsForMerge", Connections.Portal);
			Da.SelectCommand.CommandType = CommandType.StoredProcedure;

			// The ids are sent as one XML document, &lt;Root&gt;&lt;Item Id="5"/&gt;&lt;Item
			// Id="9"/&gt;&lt;/Root&gt;, so the procedure takes any number of them in one
			// parameter. A null array throws a NullReferenceException here.
			if (excludedIds.Length > 0)
			{
				System.IO.StringWriter s = new System.IO.StringWriter();
				System.Xml.XmlTextWriter x = new System.Xml.XmlTextWriter(s);

				x.WriteStartElement("Root");

				foreach (int item in excludedIds)
				{
					x.WriteStartElement("Item");
					x.WriteAttributeString("Id", item.ToString());
					x.WriteEndElement();
				}

				x.WriteEndElement();

			   // Closing the writer flushes it, which must happen before s.ToString reads the
			   // built XML.
			   x.Close();

				// NText lets the XML document be of any length.
				Da.SelectCommand.Parameters.Add("@ExcludedIds", SqlDbType.NText).Value = s.ToString();
			}

			DataTable Dt = new DataTable();
			Da.Fill(Dt);

			return Dt;
		}


        /// <summary>
        /// Vrací jeden datovy zaznam
        /// </summary>
        /// <param name="idFirm">id firmy</param>
        /// <param name="idInvoicing">use prirazene k invoicingu</param>
        public static DataSet GetSingleInvoicingByFirm(Guid idFirm, int idInvoicing)
        {
            // Fill puts each result set of the procedure into its own table of the DataSet, named
            // Table, Table1 and so on.
            SqlDataAdapter da = new SqlDataAdapter("proc_ABRA_GetSingleInvoicingByFirm", Connections.Portal);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.Parameters.Add("@IdFirm", SqlDbType.UniqueIdentifier).Value = idFirm;
            da.SelectCommand.Parameters.Add("@IdInvoicing", SqlDbType.Int).Value = idInvoicing;

            DataSet ds = new DataSet();
            da.Fill(ds);
            return ds;
        }

		/// <summary>Edituje Cislo Faktury(Invoice Number)</summary>
        public static void EditInvoiceNumber(int invoicingId, string invoiceNumber)
		{
			// Sets the number of the invoice given by invoicingId, and this procedure name has no
			// proc_ABRA_ prefix.
			SqlConnection   conn = Connections.Portal;
			SqlCommand      cmd = new SqlCommand("EditInvoiceNumber", conn);
			cmd.CommandType = CommandType.StoredProcedure;
			cmd.Parameters.Add("@InvoiceID", SqlDbType.Int).Value = invoicingId;
			cmd.Parameters.Add("@InvoiceNumber", SqlDbType.NVarChar, 50).Value = invoiceNumber;

			cmd.Connection.Open();
			try
			{
				cmd.ExecuteNonQuery();
			}
			catch(Exception ex)
			{
				throw ex;
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

		/// <summary>Prida položky faktury do INV_Items</summary>
		public static void AddInvoicingItems(int invoicingId, DataRowCollection items)
		{
			SqlConnection   conn = Connections.Portal;
			// One command and one open connection are reused for every row, with one procedure
			// call per item.
			SqlCommand      cmd = new SqlCommand("dbo.proc_ABRA_AddInvoicingItem", conn);
			cmd.CommandType = CommandType.StoredProcedure;

			cmd.Connection.Open();
			// This flag is added once, before the loop. Parameters.Clear removes it after the
			// first item, so only the first call sends @DeleteItemsBeforeInsert and later calls
			// leave it out. With an empty items collection the loop never runs and nothing is
			// executed.
			cmd.Parameters.Add("@DeleteItemsBeforeInsert", SqlDbType.Bit).Value = true;
			try
			{
				string itemTypeID;
				string ItemGroupID;
			
				foreach (DataRow item in items)
				{
					// Every row must have all the columns read below, or the row indexer throws. A
					// DBNull ItemType makes Convert.ToInt32 throw InvalidCastException.
					cmd.Parameters.Add("@InvoiceID", SqlDbType.Int).Value = invoicingId;
					cmd.Parameters.Add("@ItemType", SqlDbType.Int).Value =  Convert.ToInt32(item["ItemType"]);
					cmd.Parameters.Add("@ItemText", SqlDbType.NVarChar, 200).Value =  Convert.ToString(item["ItemText"]);
					// Amount, unit and summary are sent as strings with commas turned into dots,
					// so "2,5" becomes "2.5".
					cmd.Parameters.Add("@ItemAmount", SqlDbType.NVarChar, 100).Value =  Convert.ToString(item["ItemAmount"]).Replace(",", ".");
					cmd.Parameters.Add("@ItemUnit", SqlDbType.NVarChar, 50).Value =  Convert.ToString(item["ItemUnit"]).Replace(",", ".");
					cmd.Parameters.Add("@ItemTyp", SqlDbType.NVarChar, 25).Value =  Convert.ToString(item["ItemTyp"]);
					cmd.Parameters.Add("@ItemSummary", SqlDbType.NVarChar, 100).Value =  Convert.ToString(item["ItemSummary"]).Replace(",", ".");
					cmd.Parameters.Add("@ItemVAT", SqlDbType.NVarChar, 20).Value =  Convert.ToString(item["ItemVAT"]);

					// Convert.ToString turns DBNull into an empty string, and the else branch then
					// sends DBNull instead of an id.
					itemTypeID = Convert.ToString(item["ItemTypeID"]);
					// A non-empty string such as "3" goes into an Int parameter and is converted
					// when the command runs.
					if (!Functions.IsEmptyString(itemTypeID)) cmd.Parameters.Add("@ItemTypeID", SqlDbType.Int).Value = itemTypeID;
					else cmd.Parameters.Add("@ItemTypeID", SqlDbType.Int).Value = System.DBNull.Value;

					ItemGroupID = Convert.ToString(item["ItemGroupID"]);
					if (!Functions.IsEmptyString(ItemGroupID)) cmd.Parameters.Add("@GroupID", SqlDbType.Int).Value = ItemGroupID;
					else cmd.Parameters.Add("@GroupID", SqlDbType.Int).Value = System.DBNull.Value;

					// An exception here stops the loop after the calls for earlier rows have
					// already run.
					cmd.ExecuteNonQuery();
					// Clearing is required because the next row adds the same parameter names
					// again.
					cmd.Parameters.Clear();


				}
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				cmd.Connection.Close();
			}
		}

	}
}
