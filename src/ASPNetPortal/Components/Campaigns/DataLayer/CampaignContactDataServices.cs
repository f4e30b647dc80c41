using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using Ixleria.Torlafen.Activities.Shared;
using Talteria.CRM.Core.DataLayer;
using TALTERIA.CRM.Core.Exceptions.Activities;
using ASPNetPortal.Components.Campaigns.Entities;

namespace ASPNetPortal.Components.Campaigns.DataLayer
{
	/// <summary>
	/// Business entity for the <see cref="Contact"/> entity.
	/// </summary>
	/// <remarks>
	/// <para>This entity works with the Contact that represents the
	/// detail and persistence of the contact of campaign.</para>
	/// </remarks>
	internal class CampaignContactDataServices : DataLayerService
	{
		private const string className = "ASPNetPortal.Components.Campaigns.DataLayer.CampaignContactDataServices";

		/// <summary>
		/// Metoda vraci pocet neoslovenych kontaktu v prislusne kampani
		/// </summary>
		/// <param name="id">ID kampane</param>
		public static int GetNumberOfNeoslovenoInCampaign(int id)
		{
			SqlConnection connection;
			SqlCommand command;

			// Each counter opens its own connection and closes it in finally, so the connection is
			// released even when the scalar cannot be read.
			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_GetNumberOfNeoslovenoInCampaign", out connection, out command);

			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

			connection.Open();
			int resultCount = -1;
			try
			{
				// The scalar is converted through its text form. A NULL result (no row) throws
				// NullReferenceException, and a DBNull result gives "" and throws FormatException.
				// Neither is wrapped here, so the exception reaches the caller directly. The
				// initial -1 is therefore never returned: it is either overwritten or the
				// exception escapes.
				resultCount = int.Parse(command.ExecuteScalar().ToString());
			}
			finally
			{
				connection.Close();
			}
			return resultCount;
		}

		/// <summary>
		/// Metoda vraci pocet Jiz Nekontaktovatelnych kontaktu v prislusne kampani
		/// </summary>
		/// <param name="id">ID kampane</param>
		public static int GetNumberOfJizNekontaktovatInCampaign(int id)
		{
			SqlConnection connection;
			SqlCommand command;

			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_GetNumberOfJizNekontaktovatInCampaign", out connection, out command);

			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

			connection.Open();
			int resultCount = -1;
			try
			{
				resultCount = int.Parse(command.ExecuteScalar().ToString());
			}
			finally
			{
				connection.Close();
			}
			return resultCount;
		}

		/// <summary>
		/// Metoda vraci pocet Kontaktovat pozdeji kontaktu v prislusne kampani
		/// </summary>
		/// <param name="id">ID kampane</param>
		public static int GetNumberOfKontaktovatPozdejiInCampaign(int id)
		{
			SqlConnection connection;
			SqlCommand command;

			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_GetNumberOfKontaktovatPozdejiInCampaign", out connection, out command);

			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

			connection.Open();
			int resultCount = -1;
			try
			{
				resultCount = int.Parse(command.ExecuteScalar().ToString());
			}
			finally
			{
				connection.Close();
			}
			return resultCount;
		}

		/// <summary>
		/// Metoda vraci pocet Zpracovano kontaktu v prislusne kampani
		/// </summary>
		/// <param name="id">ID kampane</param>
		public static int GetNumberOfZpracovanoInCampaign(int id)
		{
			SqlConnection connection;
			SqlCommand command;

			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_GetNumberOfZpracovanoInCampaign", out connection, out command);

			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

			connection.Open();
			int resultCount = -1;
			try
			{
				resultCount = int.Parse(command.ExecuteScalar().ToString());
			}
			finally
			{
				connection.Close();
			}
			return resultCount;

		}

		/// <summary>
		/// Vrací počet otevřených stavů v kampani
		/// </summary>
		public static int GetNumberOfOpenStatesInCampaign(int id)
		{
			SqlConnection connection;
			SqlCommand command;

			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_GetNumberOfOpenStatesInCampaign", out connection, out command);

			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

			connection.Open();
			int resultCount = -1;
			try
			{
				resultCount = int.Parse(command.ExecuteScalar().ToString());
			}
			finally
			{
				connection.Close();
			}
			return resultCount;
		}

		/// <summary>
		/// Vrací počet uzavřených stavů v kampani
		/// </summary>
		public static int GetNumberOfClosedStatesInCampaign(int id)
		{
			SqlConnection connection;
			SqlCommand command;

			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_GetNumberOfClosedStatesInCampaign", out connection, out command);

			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

			connection.Open();
			int resultCount = -1;
			try
			{
				resultCount = int.Parse(command.ExecuteScalar().ToString());
			}
			finally
			{
				connection.Close();
			}
			return resultCount;
		}

		/// <summary>
		/// Vrací počet kontaktů v kampani
		/// </summary>
		public static int GetNumberOfContactsInCampaign(int id)
		{
			SqlConnection connection;
			SqlCommand command;

			GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_GetNumberOfContactsInCampaign", out connection, out command);

			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Add(new SqlParameter("@Id", SqlDbType.Int)).Value = id;

			connection.Open();
			int resultCount = -1;
			try
			{
				resultCount = int.Parse(command.ExecuteScalar().ToString());
			}
			finally
			{
				connection.Close();
			}
			return resultCount;
		}


		/// <summary>
		/// Get the specific <see cref="CampaignContact"/> instance.
		/// </summary>
		/// <param name="campaignContactId">The id of the <see cref="CampaignContact"/> for which we want to get details.</param>
		/// <returns>A <see cref="DataRow"/> object storing the reference to the underlying
		/// DataTable that stores all the service results.</returns>
		public static DataRow GetCampaignContactByPrimaryKey( int campaignContactId )
		{
			try
			{
				Trace.Write(
					"Processing the GetCampaignContactByPrimaryKey(" + campaignContactId + ") service.", 
					className );

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure( "proc_CAMPAIGN_GetContactById", out connection, out adapter );

				// Set command parameters needed to execute the stored procedure.
				SqlParameter idParameter = new SqlParameter( "@Id", SqlDbType.Int ) ;
				idParameter.Value = campaignContactId;
				adapter.SelectCommand.Parameters.Add( idParameter );

				// Fill the DataSet with the data returned by the stored procedure.
				DataSet campaignContact = new DataSet() ;
				adapter.Fill( campaignContact );

				connection.Close();
				
				// Tables[0] exists only if the procedure returned a result set. The null check
				// covers that case, and an empty table is reported as ItemNotFoundException.
				DataTable campaignContactTable = campaignContact.Tables[ 0 ] ;

				// A missing row is signalled by an exception, not by null, unlike the next and
				// previous lookups below.
				if ( campaignContactTable == null || campaignContactTable.Rows.Count == 0 )
					throw new ItemNotFoundException();
				return campaignContactTable.Rows[ 0 ] ;
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}				
		}

		
		/// <summary>
		/// Creates the <see cref="CampaignContact"/> in the persistence layer.
		/// </summary>
		/// <param name="createdCampaignContact">The created <see cref="CampaignContact"/> 
		/// instance for which we want to store information in the persistence layer.</param>
		/// <returns>A <see cref="DataRow"/> object storing the reference to the underlying
		/// DataTable that stores all the service results.</returns>
		public static DataRow CreateCampaignContact( CampaignContact createdCampaignContact )
		{
			try
			{
				Trace.Write(
					"Processing the CreateCampaignContact() service.", 
					className );

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure( "proc_CAMPAIGN_CreateContact", out connection, out adapter );

				// Set command parameters needed to execute the stored procedure.
				FillAdapterWithCampaignData(createdCampaignContact, adapter);	

				// Fill the DataSet with the data returned by the stored procedure.
				DataSet newCampaignContact = new DataSet() ;
				adapter.Fill( newCampaignContact );

				connection.Close();

				DataTable campaignContactTable = newCampaignContact.Tables[ 0 ] ;

				// The create procedure is expected to return the stored row. An empty result is
				// reported as ItemNotFoundException.
				if ( campaignContactTable == null || campaignContactTable.Rows.Count == 0 )
					throw new ItemNotFoundException();
				return campaignContactTable.Rows[ 0 ] ;
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );			
			}
		}


		/// <summary>
		/// Updates the <see cref="CampaignContact"/> in the persistence layer.
		/// </summary>
		/// <param name="updatedCampaignContact">The updated <see cref="CampaignContact"/> 
		/// instance for which we want to perform the updation of data in the persistence layer.</param>
		/// <returns>A <see cref="DataRow"/> object storing the reference to the underlying
		/// DataTable that stores all the service results.</returns>
		public static DataRow UpdateCampaignContact( CampaignContact updatedCampaignContact )
		{
			try
			{
				Trace.Write(
					"Processing the UpdateCampaignContact() service.", 
					className );

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure( "proc_CAMPAIGN_UpdateContact", out connection, out adapter );

				// Set command parameters needed to execute the stored procedure.
				SqlParameter idParameter = new SqlParameter( "@Id", SqlDbType.Int ) ;
				idParameter.Value = updatedCampaignContact.PrimaryKey;
				adapter.SelectCommand.Parameters.Add( idParameter );

				// @Id is added before the shared contact fields, so the update procedure receives
				// the key together with the same field set that create uses.
				FillAdapterWithCampaignData(updatedCampaignContact, adapter);	

				// Fill the DataSet with the data returned by the stored procedure.
				DataSet updateCampaignContact = new DataSet() ;
				adapter.Fill( updateCampaignContact );

				connection.Close();
				
				DataTable campaignContactTable = updateCampaignContact.Tables[ 0 ] ;

				// An empty result, for example an id with no matching row, is reported as
				// ItemNotFoundException.
				if ( campaignContactTable == null || campaignContactTable.Rows.Count == 0 )
					throw new ItemNotFoundException();
				return campaignContactTable.Rows[ 0 ] ;
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}

		}


		/// <summary>
		/// Lists the <see cref="CampaignContact"/> in the persistence layer.
		/// </summary>
		/// <returns>A <see cref="DataTable"/> storing the query results.</returns>
		public static DataTable ListCampaignContactsByEventId( int CampaignId, int EventId )
		{
			try
			{
				Trace.Write("Processing the ListCampaignContactsByEventId() service.", className);

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_CAMPAIGN_GetCampaignContactsByCampaignIdAndEventId", out connection, out adapter);
				
				SqlParameter campaignIdParameter = new SqlParameter("@CampaignId", SqlDbType.Int);
				campaignIdParameter.Value = CampaignId;
				adapter.SelectCommand.Parameters.Add(campaignIdParameter);

				SqlParameter eventIdParameter = new SqlParameter("@EventId", SqlDbType.Int);
				eventIdParameter.Value = EventId;
				adapter.SelectCommand.Parameters.Add(eventIdParameter);

				// Fill the DataSet with the data returned by the stored procedure.
				DataSet campaignContacts = new DataSet();
				adapter.Fill(campaignContacts);

				connection.Close();

				// An empty result still returns a table with zero rows, not null.
				return campaignContacts.Tables[0];
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}
		}

		/// <summary>
		/// Lists the <see cref="CampaignContact"/> in the persistence layer.
		/// </summary>
		/// <returns>A <see cref="DataTable"/> storing the query results.</returns>
		public static DataTable ListCampaignContactsInState(int campaignId, int state, int included)
		{

			try
			{
				Trace.Write("Processing the ListCampaignContactsInState() service.", className);

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_CAMPAIGN_GetCampaignContactsByState", out connection, out adapter);

				SqlParameter campaignIdParameter = new SqlParameter("@CampaignId", SqlDbType.Int);
				campaignIdParameter.Value = campaignId;
				adapter.SelectCommand.Parameters.Add(campaignIdParameter);

				SqlParameter stateParameter = new SqlParameter("@State", SqlDbType.Int);
				stateParameter.Value = state;
				adapter.SelectCommand.Parameters.Add(stateParameter);

				SqlParameter includedParameter = new SqlParameter("@Included", SqlDbType.Int);
				includedParameter.Value = included;
				adapter.SelectCommand.Parameters.Add(includedParameter);

				// Fill the DataSet with the data returned by the stored procedure.
				DataSet campaignContacts = new DataSet();
				adapter.Fill(campaignContacts);

				connection.Close();

				// An empty result still returns a table with zero rows, not null.
				return campaignContacts.Tables[0];
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}
		}

		/// <summary>
		/// Lists the <see cref="CampaignContact"/> in the persistence layer.
		/// </summary>
		/// <returns>An array of <see cref="DataRow"/> objects matching the states, sorted by position.</returns>
		public static DataRow[] ListCampaignContactsInStates(int campaignId, int[] state, int included)
		{

			try
			{
				/// jestlize state je 0, a pokud bude jich vic v poli,
				/// nemuse to byt pravda, takze nastavim podminku tak, ze vrati vsechny zaznamy

				// vytvorim podminku
				string condition = "";
				// Joins one clause per requested state with OR, so a row is kept if it matches any
				// of them. For example, {-1, 5} yields "( ( State = 1 ) OR ( State = 2 ) )  OR  (
				// State = 5 ) ". An empty array leaves the condition empty, and DataTable.Select
				// then returns every row. A null array throws NullReferenceException, which is
				// rethrown as a DataLayerException.
				for(int i=0; i<state.Length ; i++)
				{
					// pridam OR
					if(i!=0) condition+=" OR ";

					switch( state[i] )
					{
						// ALL =0 selects all rows
						case 0:
							// Always true, so a 0 anywhere in the array makes the whole OR
							// condition select every row, whatever the other states are.
							condition += "( 1 = 1 )";
							break;
						// NOTOPEN = -1 selects NEZPRACOVANO and REALIZACE
						case -1:
							condition += " ( ( State = 1 ) OR ( State = 2 ) ) ";
							break;
						// CLOSED= -2 selects ZPRACOVANO and NEKONTAKTOVAT
						case -2:
							condition += " ( ( State = 3 ) OR ( State = 4 ) ) ";
							break;
						default:
							// Only int values are concatenated here, so the filter text cannot
							// hold anything but digits and a minus sign.
							condition += " ( State = " + state[i].ToString() + " ) ";
							break;
					}
				}
				// vytvorim tabulku, ktera obsahuje vsechny kontakty s danym stavem
				// pole state se v datove vrstve muze projevit pouze pokud ma jako
				// prvek hodnotu 0 , v tom pripade budou vraceny vsechny radky
				DataTable campaignContactsTable = ListCampaignContactsInState( campaignId, 0, included );

				// z nove vytvorene tabulky secte ty, ktere odpovidaji podmince, razene podle
				// pozice
				DataRow[] campaignContacts = campaignContactsTable.Select( condition, "Position");

				// vraci pole DataRow odpovidajici podmince, seradene podle pozice
				return campaignContacts;

			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}
		}

		/// <summary>
		/// Sets the processing state of one campaign contact. The number of affected rows is not
		/// checked, so an id that matches no row passes without error. Any SystemException from the
		/// call is rethrown wrapped in a DataLayerException.
		/// </summary>
		public static void ChangeCampaignContactState(int campaignContactId, int state)
		{
			try
			{
				Trace.Write("Processing the ChangeCampaignContactState() service.", className);

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlCommand command;

				GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_SetContactState", out connection, out command);

				SqlParameter idParameter = new SqlParameter("@Id", SqlDbType.Int);
				idParameter.Value = campaignContactId;
				command.Parameters.Add(idParameter);

				SqlParameter stateParameter = new SqlParameter("@State", SqlDbType.Int);
				stateParameter.Value = state;
				command.Parameters.Add(stateParameter);

				connection.Open();
				int updateCampaignContact = command.ExecuteNonQuery();
				connection.Close();
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}
		}


		/// <summary>
		/// Vraci dalsi <see cref="CampaignContact"/> v poradi pozice
		/// </summary>
		/// <returns>A <see cref="DataRow"/> with the next contact, or null if there is none.</returns>
		public static DataRow GetNextCampaignContactInList(int campaignId, int state, int included, int position)
		{

			try
			{
				Trace.Write("Processing the GetNextCampaignContactInList() service.", className);

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_CAMPAIGN_GetNextCampaignContactInList", out connection, out adapter);

				SqlParameter campaignIdParameter = new SqlParameter("@CampaignId", SqlDbType.Int);
				campaignIdParameter.Value = campaignId;
				adapter.SelectCommand.Parameters.Add(campaignIdParameter);

				SqlParameter stateParameter = new SqlParameter("@State", SqlDbType.Int);
				stateParameter.Value = state;
				adapter.SelectCommand.Parameters.Add(stateParameter);

				SqlParameter includedParameter = new SqlParameter("@Included", SqlDbType.Int);
				includedParameter.Value = included;
				adapter.SelectCommand.Parameters.Add(includedParameter);


				SqlParameter positionParameter = new SqlParameter("@Position", SqlDbType.Int);
				positionParameter.Value = position;
				adapter.SelectCommand.Parameters.Add(positionParameter);

				// Fill the DataSet with the data returned by the stored procedure.
				DataSet campaignContacts = new DataSet();
				adapter.Fill(campaignContacts);

				connection.Close();

				DataTable campaignContactsTable = campaignContacts.Tables[0];

				// pokud neni zadny dalsi contact v poradi pozice, vracim null
				if (campaignContactsTable.Rows.Count == 0) return null;

				return campaignContactsTable.Rows[0];
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}
		}


		/// <summary>
		/// Vraci predchozi <see cref="CampaignContact"/> v poradi pozice
		/// </summary>
		/// <returns>A <see cref="DataRow"/> with the previous contact, or null if there is none.</returns>
		public static DataRow GetPreviousCampaignContactInList(int campaignId, int state, int included, int position)
		{
			try
			{
				Trace.Write("Processing the GetPreviousCampaignContactInList() service.", className);

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlDataAdapter adapter;

				GetConnectionAndAdapterForStoredProcedure("proc_CAMPAIGN_GetPreviousCampaignContactInList", out connection, out adapter);

				SqlParameter campaignIdParameter = new SqlParameter("@CampaignId", SqlDbType.Int);
				campaignIdParameter.Value = campaignId;
				adapter.SelectCommand.Parameters.Add(campaignIdParameter);

				SqlParameter stateParameter = new SqlParameter("@State", SqlDbType.Int);
				stateParameter.Value = state;
				adapter.SelectCommand.Parameters.Add(stateParameter);

				SqlParameter includedParameter = new SqlParameter("@Included", SqlDbType.Int);
				includedParameter.Value = included;
				adapter.SelectCommand.Parameters.Add(includedParameter);

				SqlParameter positionParameter = new SqlParameter("@Position", SqlDbType.Int);
				positionParameter.Value = position;
				adapter.SelectCommand.Parameters.Add(positionParameter);

				// Fill the DataSet with the data returned by the stored procedure.
				DataSet campaignContacts = new DataSet();
				adapter.Fill(campaignContacts);

				connection.Close();

				DataTable campaignContactsTable = campaignContacts.Tables[0];

				// pokud neni zadny predchozi contact v poradi pozice, vracim null
				if (campaignContactsTable.Rows.Count == 0) return null;

				return campaignContactsTable.Rows[0];
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}
		}

		/// <summary>
		/// Includes contact to campaign
		/// </summary>
		public static void IncludeContactsInCampaign(int campaignId, int[] includedContacts)
		{
			try
			{
				Trace.Write("Processing the IncludeContactsInCampaign() service.", className);

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlCommand command;

				GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_IncludeContactsInCampaign", out connection, out command);

				/// chci aby mi v SQL jako parametr prisel retezec int cisel odelenych ','
				string[] ids = new string[includedContacts.Length];
				int i = 0;
				foreach (int item in includedContacts) ids[i++] = item.ToString();

				string parametr = string.Join(",", ids);
				/// ----------------------------------------------------------------------

				SqlParameter campaignIdParam = new SqlParameter("@CampaignId", SqlDbType.Int);
				campaignIdParam.Value = campaignId;
				command.Parameters.Add(campaignIdParam);

				// NText is used so the id list has no fixed length limit however many contacts are
				// passed.
				SqlParameter parametr2 = new SqlParameter("@IncludedContacts", SqlDbType.NText);
				parametr2.Value = parametr;
				command.Parameters.Add(parametr2);

				connection.Open();
				int updateCampaignContact = command.ExecuteNonQuery();
				connection.Close();
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}

		}

		/// <summary>
		/// Excludes contacts from campaign
		/// </summary>
		public static void RemoveContactsFromCampaign(int campaignId, int[] removedContacts)
		{
			try
			{
				Trace.Write("Processing the RemoveContactsFromCampaign() service.", className);

				// Get the SqlConnection and SqlCommand objects needed to execute the stored procedure.
				SqlConnection connection;
				SqlCommand command;

				GetConnectionAndCommandForStoredProcedure("proc_CAMPAIGN_RemoveContactsFromCampaign", out connection, out command);

				/// chci aby mi v SQL jako parametr prisel retezec int cisel odelenych ','
				string[] ids = new string[removedContacts.Length];
				int i = 0;
				foreach (int item in removedContacts) ids[i++] = item.ToString();

				string parametr = string.Join(",", ids);
				/// ----------------------------------------------------------------------


				SqlParameter campaignIdParam = new SqlParameter("@CampaignId", SqlDbType.Int);
				campaignIdParam.Value = campaignId;
				command.Parameters.Add(campaignIdParam);

				// NText keeps a long list of removed ids from being cut off by a fixed parameter
				// length.
				SqlParameter parametr2 = new SqlParameter("@RemovedContacts", SqlDbType.NText);
				parametr2.Value = parametr;
				command.Parameters.Add(parametr2);

				connection.Open();
				int updateCampaignContact = command.ExecuteNonQuery();
				connection.Close();
			}
			catch ( SystemException ex )
			{
				throw new DataLayerException( ex );
			}
		}

		#region Support methods

		/// <summary>
		/// Fill the <see cref="SqlDataAdapter"/> with the <see cref="CampaignContact"/> data.
		/// </summary>
		/// <param name="campaignContact">The <see cref="CampaignContact"/> instance for which we want 
		/// to fill the underlying <see cref="SqlDataAdapter"/> instance.</param>
		/// <param name="adapter">The <see cref="SqlDataAdapter"/> instance to be filled with the 
		/// passed <see cref="CampaignContact"/>.</param>
		public static void FillAdapterWithCampaignData(CampaignContact campaignContact, SqlDataAdapter adapter)
		{
			SqlParameter name = new SqlParameter("@Name", SqlDbType.NVarChar, 100);
			name.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.Name);
			adapter.SelectCommand.Parameters.Add( name );

			SqlParameter city = new SqlParameter("@City", SqlDbType.NVarChar, 50);
			city.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.City);
			adapter.SelectCommand.Parameters.Add( city );

			SqlParameter street = new SqlParameter("@Street", SqlDbType.NVarChar, 50);
			street.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.Street);
			adapter.SelectCommand.Parameters.Add( street );

			SqlParameter country = new SqlParameter("@Country", SqlDbType.NVarChar, 200);
			country.Value = BusinessToDatabaseTypesConverter.GetStringValue( campaignContact.Country );
			adapter.SelectCommand.Parameters.Add( country );

			SqlParameter ICO = new SqlParameter("@ICO", SqlDbType.NVarChar, 20);
			ICO.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.ICO);
			adapter.SelectCommand.Parameters.Add( ICO );

			SqlParameter DIC = new SqlParameter("@DIC", SqlDbType.NVarChar, 20);
			DIC.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.DIC);
			adapter.SelectCommand.Parameters.Add( DIC );

			SqlParameter ZIPCode = new SqlParameter("@ZIPCode", SqlDbType.NVarChar, 20);
			ZIPCode.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.ZIPCode);
			adapter.SelectCommand.Parameters.Add( ZIPCode );

			SqlParameter titleBefore = new SqlParameter("@TitleBefore", SqlDbType.NVarChar, 50);
			titleBefore.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.TitleBefore);
			adapter.SelectCommand.Parameters.Add( titleBefore );

			SqlParameter titleAfter = new SqlParameter("@TitleAfter", SqlDbType.NVarChar, 50);
			titleAfter.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.TitleAfter);
			adapter.SelectCommand.Parameters.Add( titleAfter );

			SqlParameter firstName = new SqlParameter("@FirstName", SqlDbType.NVarChar, 50);
			firstName.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.FirstName);
			adapter.SelectCommand.Parameters.Add( firstName );

			SqlParameter lastName = new SqlParameter("@LastName", SqlDbType.NVarChar, 50);
			lastName.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.LastName);
			adapter.SelectCommand.Parameters.Add( lastName );

			SqlParameter sex = new SqlParameter("@Sex", SqlDbType.NVarChar, 20);
			sex.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.Sex);
			adapter.SelectCommand.Parameters.Add( sex );

			SqlParameter phone = new SqlParameter("@Phone", SqlDbType.NVarChar, 50);
			phone.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.Phone);
			adapter.SelectCommand.Parameters.Add( phone );

			SqlParameter mobilePhone = new SqlParameter("@MobilePhone", SqlDbType.NVarChar, 50);
			mobilePhone.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.MobilePhone);
			adapter.SelectCommand.Parameters.Add( mobilePhone );

			SqlParameter fax = new SqlParameter("@Fax", SqlDbType.NVarChar, 50);
			fax.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.Fax);
			adapter.SelectCommand.Parameters.Add( fax );

			SqlParameter email = new SqlParameter("@Email", SqlDbType.NVarChar, 50);
			email.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.Email);
			adapter.SelectCommand.Parameters.Add( email );

			SqlParameter contactNote = new SqlParameter("@ContactNote", SqlDbType.NText);
			contactNote.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.ContactNote);
			adapter.SelectCommand.Parameters.Add( contactNote );

			SqlParameter campaignNote = new SqlParameter("@CampaignNote", SqlDbType.NText);
			campaignNote.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.CampaignNote);
			adapter.SelectCommand.Parameters.Add( campaignNote );

			SqlParameter source = new SqlParameter("@Source", SqlDbType.NVarChar, 200);
			source.Value = BusinessToDatabaseTypesConverter.GetStringValue(campaignContact.Source);
			adapter.SelectCommand.Parameters.Add( source );

			SqlParameter systemId = new SqlParameter("@SystemId", SqlDbType.UniqueIdentifier);
			// Guid.Empty is treated as "no system id" and stored as NULL, not as an all-zero
			// identifier.
			if(campaignContact.SystemId != Guid.Empty) systemId.Value = campaignContact.SystemId; else systemId.Value = DBNull.Value;
			adapter.SelectCommand.Parameters.Add( systemId );

			SqlParameter idCampaign = new SqlParameter("@IdCampaign", SqlDbType.Int);
			idCampaign.Value = campaignContact.CampaignId;
			adapter.SelectCommand.Parameters.Add( idCampaign );

			SqlParameter isIncluded = new SqlParameter("@IsIncluded", SqlDbType.Bit);
			isIncluded.Value = campaignContact.IsIncluded;			
			adapter.SelectCommand.Parameters.Add( isIncluded );

			SqlParameter state = new SqlParameter("@State", SqlDbType.Int);
			state.Value = campaignContact.StateId;
			adapter.SelectCommand.Parameters.Add( state );
		}

		public static DataTable GetStateTypeListActive()
		{
			try
			{
				Trace.Write("Processing the GetStateTypeList() service.", className);

				SqlConnection connection = Connections.Portal;
				// Returns all active states. This includes id_Item values of 0 or less, which the
				// detail list below leaves out.
				string strSelect = "SELECT id_Item,Value FROM view_CAM_StateTypeList WHERE IsActive = 1";
				SqlDataAdapter adapter = new SqlDataAdapter(strSelect, connection);

				DataSet stateTypes = new DataSet();
				adapter.Fill(stateTypes);

				connection.Close();

				return stateTypes.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}

		}

		public static DataTable GetStateTypeListActiveForDetail()
		{
			try 
			{
				Trace.Write("Processing the GetStateTypeList() service.", className);

				SqlConnection connection = Connections.Portal;
				// The id_Item>0 filter drops ids of 0 and below, which
				// ListCampaignContactsInStates treats as the grouped codes (0 all, -1, -2). Only
				// the real states remain for a single contact.
				string strSelect = "SELECT id_Item,Value FROM view_CAM_StateTypeList WHERE IsActive = 1 AND id_Item>0";
				SqlDataAdapter adapter = new SqlDataAdapter(strSelect, connection);

				DataSet stateTypesForDetail = new DataSet();
				adapter.Fill(stateTypesForDetail);

				connection.Close();

				return stateTypesForDetail.Tables[0];
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}

		}

		public static string GetStateName(int stateId)
		{
			try
			{
				SqlConnection sqlConnection = Connections.Portal;
				string name = string.Empty;
				// The state id is passed as a parameter, not concatenated into the query.
				string query = "SELECT Value FROM view_CAM_StateTypeList WHERE id_Item=@stateId";
				SqlCommand command = new SqlCommand(query, sqlConnection);
				SqlParameter parameter = new SqlParameter("@stateId", SqlDbType.Int);
				parameter.Value = stateId;
				command.Parameters.Add(parameter);

				Trace.Write("Processing the GetStateName() service.", className);
				sqlConnection.Open();

				SqlDataReader reader = command.ExecuteReader();
				// Read the first row returned and take the state name
				if (reader.Read()) 
					name = reader["Value"].ToString();
				reader.Close();
				sqlConnection.Close();

				return name;
			}
			catch(SystemException ex)
			{
				throw new DataLayerException(ex);
			}




		}

		#endregion
	}
}
