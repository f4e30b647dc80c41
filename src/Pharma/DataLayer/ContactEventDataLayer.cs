/*
 * Imports contact events: it reads the rows of the first sheet of an Excel workbook into a
 * DataTable, resolves persons and firms to contact ids through the Contacts service, and writes
 * imports, events and user-field rows to the portal SQL database. Every method is static and opens
 * its own connection, so calls share no state. Guid.Empty, returned by the lookups when nothing is
 * found, is the value CreateEvent treats as no contact.
 */
using System;
using Ixleria.Torlafen.Contacts.PublicEntities;
using Ixleria.Torlafen.Activities.PublicEntities;
using Ixleria.Torlafen.Contacts.PublicEntities.Search;
using Ixleria.Torlafen.Contacts.Services;
using System.Data.SqlClient;
using System.Data;
using System.Data.OleDb;
using Ixleria.Torlafen.Activities.Services;
namespace Pharma.DataLayer
{
	using Contacts = Ixleria.Torlafen.Contacts.Services.Contacts;

	public class ContactEventDataLayer
	{
		/// <summary>
		/// Uses the Jet OLE DB provider for Excel 8.0 files. HDR=Yes takes the first row as column
		/// names, and IMEX=1 reads mixed-type columns as text. The returned table stays usable
		/// after the connection closes, because a DataTable holds its data disconnected.
		/// </summary>
		public static DataTable GetEventsWithContactsFromExcel(string excelFileName)
		{
			DataTable dt = null;
			String connectionString =
				String.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0};Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\";", excelFileName);

			using (System.Data.OleDb.OleDbConnection cn = new System.Data.OleDb.OleDbConnection(connectionString))
			{
				cn.Open();

				// Get the data table containig the schema
				DataTable dtSchema = cn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

				// Only the first table the schema lists is read, and any further sheets or named
				// ranges are ignored. A workbook with no tables makes Rows[0] throw.
				string name = System.Convert.ToString(dtSchema.Rows[0]["TABLE_NAME"]);

				// Get data from Excel spreadsheet
				string sqlQuery = String.Format("SELECT * FROM [{0}]", name);
				OleDbDataAdapter ad = new OleDbDataAdapter(sqlQuery, cn);

				using (ad)
				{
					DataSet dataSetResult = new DataSet();
					ad.Fill(dataSetResult);
					// Fill puts the query result in the first table of the DataSet, and that table
					// alone is returned.
					dt = dataSetResult.Tables[0];
				}

			}
			return dt;
		}

		/// <summary>
		/// The result depends on resource: 1 looks up by external id, 3 runs an exact-match search
		/// on first name, last name and email, and any other value returns Guid.Empty without a
		/// lookup. Neither branch falls back to the other when it finds nothing.
		/// </summary>
		public static Guid FindPerson(string firstName, string lastName, string email,string externalId,int resource)
		{
			Guid id_Person = Guid.Empty;

			// Look by external id

			switch (resource)
			{
				case 1:
					// An empty external id skips the lookup. A found contact that is not a person,
					// such as a firm, also leaves the result at Guid.Empty.
					if (externalId != string.Empty)
					{
						IContact contact = Contacts.GetContactByExternalId(externalId);
						if (contact is IPerson)
						{
							return contact.Id_Contact;
						}
					}
					break;
				case 3:


					BasicPersonSearchExample personLookingForExample = new BasicPersonSearchExample();
					personLookingForExample.FirstName = firstName;
					personLookingForExample.LastName = lastName;
					personLookingForExample.EmailAddress = email;

					IBasicContactWithName[] personLookingForResult =
						Contacts.FindContactsByExample(personLookingForExample, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.ExactMatch, null);
					// Only the first match is checked. If it is not a BasicPerson, Guid.Empty is
					// returned even when later results are persons.
					if (personLookingForResult.Length > 0 && personLookingForResult[0] is BasicPerson)
					{
						return ((BasicPerson)personLookingForResult[0]).Id_Contact;
					}
					break;

			}

			return id_Person;

		}

		/// <summary>
		/// Runs an exact-match search on the name only and applies the same first-result rule as
		/// FindPerson. It returns Guid.Empty when nothing matches or when the first hit is not a
		/// firm.
		/// </summary>
		public static Guid FindFirm(string name)
		{
			BasicFirmSearchExample firmLookingForExample = new BasicFirmSearchExample();
			firmLookingForExample.Name = name;

			IBasicContactWithName[] firmLookingForResult =
				Contacts.FindContactsByExample(firmLookingForExample, Ixleria.Torlafen.Contacts.PublicEntities.Search.Type.ExactMatch, null);
			if (firmLookingForResult.Length > 0 && firmLookingForResult[0] is BasicFirm)
			{
				return ((BasicFirm)firmLookingForResult[0]).Id_Contact;
			}
			return Guid.Empty;
		}

		public static int GetResourceIdByName(string resourceName)
		{
			string cnnstr = ASPNetPortal.Connections.ConnectionString;
			int id;
			using (SqlConnection cnn = new SqlConnection(cnnstr))
			{
				cnn.Open();
				// LIKE treats any % or _ in resourceName as a wildcard. When no row matches,
				// ExecuteScalar returns null and Convert.ToInt32 turns that into 0, so a missing
				// name comes back as 0 rather than as an error.
				string sqlText = "SELECT [id_item] FROM [PHARMA_ResourceList] WHERE [value] LIKE @resName";
				SqlCommand cmd = new SqlCommand(sqlText, cnn);
				cmd.Parameters.Add("@resName", resourceName);
				id = Convert.ToInt32(cmd.ExecuteScalar());
			}
			return id;
		}

		public static Guid CreateImport(int userId)
		{
			// The import id is generated here, not by the database, so it is known before the
			// insert and can be returned. ImportDate is the local clock of the machine running
			// this code.
			Guid id_Import = Guid.NewGuid();
			string cnnstr = ASPNetPortal.Connections.ConnectionString;
			using (SqlConnection cnn = new SqlConnection(cnnstr))
			{
				cnn.Open();
				string sqlText = "INSERT INTO [PHARMA_ContactEventImport]([id_Import],[ImportDate],[UserId]) VALUES (@idImport,@importDate,@userId)";
				SqlCommand cmd = new SqlCommand(sqlText, cnn);
				cmd.Parameters.Add("@idImport", id_Import);
				cmd.Parameters.Add("@importDate", DateTime.Now);
				cmd.Parameters.Add("@userId", userId);
				cmd.ExecuteNonQuery();
			}
			return id_Import;
		}

		/// <summary>
		/// Writes up to three rows in order on one connection: the event via the stored procedure,
		/// the customer link when a firm is given, and a UserField row holding eventNum. No
		/// transaction spans these statements, so each commits on its own.
		/// </summary>
		public static int CreateEvent(Guid id_Person, Guid id_Firm, DateTime eventDate, int eventType, string eventText, int eventNum, bool completed, int userId)
		{
			int eventId;
			string cnnstr = ASPNetPortal.Connections.ConnectionString;
			// completed maps to 100 percent and anything else to 0, so no partial progress is ever
			// passed.
			int percent = completed ? 100 : 0;

			using (SqlConnection cnn = new SqlConnection(cnnstr))
			{
				cnn.Open();

				string sqlText = "proc_PHARMA_InsertEvent";
				SqlCommand cmd = new SqlCommand(sqlText, cnn);
				cmd.CommandType = CommandType.StoredProcedure;
				// Guid.Empty from FindPerson is sent as SQL NULL, so the event is created without
				// a person.
				if (id_Person != Guid.Empty)
					cmd.Parameters.Add("@idPerson", id_Person);
				else
					cmd.Parameters.Add("@idPerson", System.DBNull.Value);
				cmd.Parameters.Add("@eventType", eventType);
				cmd.Parameters.Add("@eventText", eventText);
				cmd.Parameters.Add("@eventDate", eventDate);
				cmd.Parameters.Add("@percent", percent);
				cmd.Parameters.Add("@idOwner", userId);
				cmd.Parameters.Add("@repeating", false);
				cmd.Parameters.Add("@private", true);
				// The procedure must return the new activity id in the first column of its first
				// row. That id becomes the key for the update and the user-field insert below.
				eventId = Convert.ToInt32(cmd.ExecuteScalar());

				// Update id_customer
				if (id_Firm != Guid.Empty)
				{
					// Runs only when a firm was found. It sets the customer on the activity just
					// created and records userId as the modifier.
					sqlText = "UPDATE ACT_Activity SET id_Customer = @idCustomer,id_ModifiedBy = @idOwner WHERE id_Activity = @idActivity";
					SqlCommand cmd2 = new SqlCommand(sqlText, cnn);
					cmd2.Parameters.Add("@idCustomer", id_Firm);
					cmd2.Parameters.Add("@idActivity", eventId);
					cmd2.Parameters.Add("@idOwner", userId);
					cmd2.ExecuteNonQuery();

				}

				// ExternalType marks the row as belonging to an activity. Parameters are matched
				// by name, so their order here may differ from the VALUES list.
				sqlText = "INSERT INTO [UserField]([ExternalId],[ExternalType],[PharmaActivityProductNum]) VALUES (@idEvent,@type,@eventNum)";
				SqlCommand cmd3 = new SqlCommand(sqlText, cnn);
				cmd3.Parameters.Add("@idEvent", eventId);
				cmd3.Parameters.Add("@eventNum", eventNum);
				cmd3.Parameters.Add("@type", (int)Ixleria.Core.ExternalTypes.Activity);
				cmd3.ExecuteNonQuery();

			}
			return eventId;
			
		}

		/// <summary>
		/// Each call inserts a new UserField row for the contact.
		/// </summary>
		public static void InsertPersonUserFields(Guid idContact, bool publicPerson, bool newsletter, string subResource,string personCategory)
		{
			string cnnstr = ASPNetPortal.Connections.ConnectionString;
			using (SqlConnection cnn = new SqlConnection(cnnstr))
			{
				cnn.Open();
				string sqlText = "INSERT INTO [UserField]([ExternalId],[ExternalType],[PersonCategory],[PharmaPersPublic],[PharmaPersNewsletter],[PharmaPersSubResource]) VALUES (@idContact,@type,@personCategory,@public,@newsletter,@subResource)";
				SqlCommand cmd = new SqlCommand(sqlText, cnn);
				cmd.Parameters.Add("@idContact", idContact);
				cmd.Parameters.Add("@type", (int)Ixleria.Core.ExternalTypes.Person);
				// The flags are stored as the text "True" or "False", not as bit values.
				cmd.Parameters.Add("@public", publicPerson ?  "True" : "False");
				cmd.Parameters.Add("@newsletter", newsletter ? "True" : "False");
				cmd.Parameters.Add("@subResource", subResource);
				cmd.Parameters.Add("@personCategory", personCategory);
				cmd.ExecuteNonQuery();
			}
		}

		public static void UpdateContactCreatedDate(Guid id_Contact,DateTime date)
		{
			string cnnstr = ASPNetPortal.Connections.ConnectionString;
			using (SqlConnection cnn = new SqlConnection(cnnstr))
			{
				cnn.Open();
				// Overwrites the contact's CreatedDate. An unknown id changes no row and raises no
				// error.
				string sqlText = "UPDATE Contact SET CreatedDate = @createdDate WHERE id_Contact = @idContact";
				SqlCommand cmd = new SqlCommand(sqlText, cnn);
				cmd.Parameters.Add("@idContact",id_Contact);
				cmd.Parameters.Add("@createdDate",date);
				cmd.ExecuteNonQuery();
			}
		}
	}
}
