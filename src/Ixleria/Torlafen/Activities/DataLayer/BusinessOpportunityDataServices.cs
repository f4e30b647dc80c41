using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

using Ixleria.Torlafen.Activities.Entities;
using Ixleria.Torlafen.Activities.Shared;
using ASPNetPortal;
using Talteria.CRM.Core.DataLayer;

namespace Ixleria.Torlafen.Activities.DataLayer
{
	/// <summary>
	/// Contains the methods used to natively access the activities module data in a generic context.
	/// </summary>
	public class BusinessOpportunityDataServices : DataLayerService
	{
		private const String className = "Ixleria.Torlafen.Activities.DataLayer.BusinessOpportunityDataServices";

		/// <summary>
		/// Retrieves the list of business opportunities that satisfy the specified filter requirments.
		/// </summary>
		/// <param name="filter">An instance of BusinessOpportunityFilter that specifies the filtering parameters.</param>
		/// <returns>The list of business opportunities that satisfy the specified filter requirments.</returns>
		public static DataTable ListBusinessOpportunityByFilter(BusinessOpportunityFilter filter)
		{
			// Any SystemException raised below, from SQL Server or ADO.NET, reaches callers
			// wrapped in a DataLayerException, so callers catch one type for every data failure.
			try
			{
				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				// The helper supplies both the connection and an adapter whose SelectCommand
				// already calls the stored procedure. Every parameter below is added to that
				// SelectCommand.
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetBusinessOpportunitiesByFilter", out conn, out adapter);

				//fill the parameter list
				adapter.SelectCommand.Parameters.Add(new SqlParameter("@Name", SqlDbType.NVarChar, 512)).Value = filter.Name;
                // Name and SearchInDescription are always sent, even when Name is empty. The
                // procedure decides how an empty name matches.
                adapter.SelectCommand.Parameters.Add(new SqlParameter("@SearchInDescription", SqlDbType.Bit)).Value = filter.SearchInDescription;

                // Each optional criterion is added only when it is set. An unset criterion leaves
                // its parameter out of the call, so the procedure's own default applies and that
                // criterion does not narrow the result. Sending DBNull instead would depend on how
                // the procedure treats an explicit NULL.
                if (!filter.IdAccountManger.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdAccountManager", SqlDbType.Int)).Value = filter.IdAccountManger.ToInt();
                
                if (!filter.IdCustomer.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdCustomer", SqlDbType.UniqueIdentifier)).Value = filter.IdCustomer.ToGuid();

                if (!filter.IdProduct.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdProduct", SqlDbType.Int)).Value = filter.IdProduct.ToInt();

                if (!filter.IdPhase.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdPhase", SqlDbType.Int)).Value = filter.IdPhase.ToInt();
                
                if (!filter.IdArea.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdArea", SqlDbType.Int)).Value = filter.IdArea.ToInt();

                if (!filter.IdSource.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdSource", SqlDbType.Int)).Value = filter.IdSource.ToInt();
                
                // The From/To pairs are independent. Either bound may be sent without the other,
                // giving an open-ended range such as receipts of at least 1000 with no upper
                // limit.
                if (!filter.ExpectedReceiptsFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedReceiptsFrom", SqlDbType.Money)).Value = filter.ExpectedReceiptsFrom.ToDecimal();
                
                if (!filter.ExpectedReceiptsTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedReceiptsTo", SqlDbType.Money)).Value = filter.ExpectedReceiptsTo.ToDecimal();

                if (!filter.ExpectedCostsFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedCostsFrom", SqlDbType.Money)).Value = filter.ExpectedCostsFrom.ToDecimal();
                
                if (!filter.ExpectedCostsTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedCostsTo", SqlDbType.Money)).Value = filter.ExpectedCostsTo.ToDecimal();

                if (!filter.ExpectedPayoutFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedPayoutFrom", SqlDbType.Money)).Value = filter.ExpectedPayoutFrom.ToDecimal();

                if (!filter.ExpectedPayoutTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedPayoutTo", SqlDbType.Money)).Value = filter.ExpectedPayoutTo.ToDecimal();

                if (!filter.IdQuality.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdQuality", SqlDbType.Int)).Value = filter.IdQuality.ToInt();

                if (!filter.SuccessProbabilityFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@SuccessProbabilityFrom", SqlDbType.Int)).Value = filter.SuccessProbabilityFrom.ToInt();

                if (!filter.SuccessProbabilityTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@SuccessProbabilityTo", SqlDbType.Int)).Value = filter.SuccessProbabilityTo.ToInt();

                // Date bounds are sent as SQL DateTime. Any time part in the value goes to the
                // procedure unchanged.
                if (!filter.ExpectedLaunchDateFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedLaunchDateFrom", SqlDbType.DateTime)).Value = filter.ExpectedLaunchDateFrom.GetDateTime;
                
                if (!filter.ExpectedLaunchDateTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedLaunchDateTo", SqlDbType.DateTime)).Value = filter.ExpectedLaunchDateTo.GetDateTime;

                if (!filter.ExpectedContractDateFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedContractDateFrom", SqlDbType.DateTime)).Value = filter.ExpectedContractDateFrom.GetDateTime;
                
                if (!filter.ExpectedContractDateTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@ExpectedContractDateTo", SqlDbType.DateTime)).Value = filter.ExpectedContractDateTo.GetDateTime;

                if (!filter.IdBusinessGoal.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@IdBusinessGoal", SqlDbType.Int)).Value = filter.IdBusinessGoal.ToInt();

                if (!filter.CreatedDateFrom.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@CreatedDateFrom", SqlDbType.DateTime)).Value = filter.CreatedDateFrom.GetDateTime;

                if (!filter.CreatedDateTo.IsNull)
                    adapter.SelectCommand.Parameters.Add(new SqlParameter("@CreatedDateTo", SqlDbType.DateTime)).Value = filter.CreatedDateTo.GetDateTime;

				//fill the data set
				DataSet ds = new DataSet();
				// Fill opens the connection itself when it is closed and closes it again
				// afterwards. The Close call below therefore only matters if the connection was
				// already open.
				adapter.Fill(ds);

				//release the connection
				conn.Close();

				// This assumes the procedure returns at least one result set. If it returns none,
				// indexing Tables[0] throws, and the catch block wraps that exception.
				return ds.Tables[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Retrieves the business opportunity primary key for the opportunity with the specified External ID.
		/// </summary>
		/// <param name="externalId">The opportunity external ID.</param>
		/// <returns>The integer primary key associated to the BusinessOpportunity.</returns>
		public static int GetBusinessOpportunityPrimaryKeyByExternalId(Guid externalId)
		{
			//Open the database connection and initialize the command
			SqlCommand cmd;
			SqlConnection conn;
			// Unlike the other methods, this one is not wrapped in try/catch. Its exceptions reach
			// the caller unwrapped, not as DataLayerException.
			GetConnectionAndCommandForStoredProcedure("proc_ACT_GetBusinessOpportunityPrimaryKeyByExternalId", out conn, out cmd);

			SqlParameter par = new SqlParameter("@ExternalId", SqlDbType.UniqueIdentifier);
			par.Value = externalId;

			cmd.Parameters.Add(par);

			// ExecuteNonQuery and ExecuteScalar need the connection open, unlike Fill.
			conn.Open();
			try
			{
				// The scalar is converted through its string form. When no opportunity has this
				// external ID, ExecuteScalar returns null and the ToString call throws. A non-numeric
				// value makes Parse throw a FormatException.
				return Int32.Parse(cmd.ExecuteScalar().ToString());
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Retrieves the business opportunity data for the opportunity with the specified ID.
		/// </summary>
		/// <param name="primaryKey">The opportunity ID.</param>
		/// <returns>The businessOpportunityDataSet.</returns>
		/// <exception cref="BusinessOpportunityNotFoundException">When the opportunity is not found.</exception>
		public static DataRow GetBusinessOpportunityByPrimaryKey(int primaryKey)
		{
			try
			{
				// Trace output uses the full class name as its category, so this class's messages
				// can be filtered together.
				Trace.Write("Processing the GetBusinessOpportunityByPrimaryKey(" + primaryKey + ") data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetBusinessOpportunityByPrimaryKey", out conn, out adapter);

				//fill the parameter list
				SqlParameter par = new SqlParameter("@IdBusinessOpportunity", SqlDbType.Int);
				par.Value = primaryKey;

				adapter.SelectCommand.Parameters.Add(par);

				//fill the data set
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				DataTable dt = ds.Tables[0];
				// An empty table means no opportunity has this key, and a not-found exception
				// carrying the requested key is thrown. Only the first row is returned, so a key
				// matching several rows yields just one of them.
				if (dt == null || dt.Rows.Count == 0)
					throw new BusinessOpportunityNotFoundException(primaryKey);

				return dt.Rows[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Retrieves the open business opportunities assigned to the user with the specified ID.
		/// </summary>
		/// <param name="userId">The ID of the user to whom the resulted business opportunities are assigned.</param>
		/// <returns>A DataTable containing all open business opportunities, ordered by success probability in descending order.</returns>
		public static DataTable ListOpenBusinessOpportunitiesForUser(int userId)
		{
			try
			{
				Trace.Write("Processing the ListOpenBusinessOpportunitiesForUser(" + userId + ") data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetOpenBusinessOpportunitiesForUser", out conn, out adapter);

				//fill the parameter list
				SqlParameter par = new SqlParameter("@IdUser", SqlDbType.Int);
				par.Value = userId;
				adapter.SelectCommand.Parameters.Add(par);

				//fill the data set
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				//release the connection
				conn.Close();

				// The trace line reads the row count before the table is returned, so a missing
				// result set fails here inside the try block.
				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
				return ds.Tables[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Retrieves all business opportunities which are assigned to the user with the specified ID.
		/// </summary>
		/// <param name="userId">The ID of the user to whom the resulted business opportunities are assigned.</param>
		/// <returns>The DataTable containing all open and cancelled business opportunities, ordered by success probability in descending order.</returns>
		public static DataTable ListAllBusinessOpportunitiesForUser(int userId)
		{
			try
			{
				Trace.Write("Processing the ListAllBusinessOpportunitiesForUser(" + userId + ") data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllBusinessOpportunitiesForUser", out conn, out adapter);

				//fill the parameter list
				SqlParameter par = new SqlParameter("@IdUser", SqlDbType.Int);
				par.Value = userId;
				adapter.SelectCommand.Parameters.Add(par);

				//fill the data set
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				//release the connection
				conn.Close();

				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
				return ds.Tables[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

        /// <summary>
        /// Retrieves all (open/cancelled/closed) business opportunities for the specified cusomter.
        /// </summary>
        /// <param name="customerId">The ID of the customer for which the business opportunities are being retrieved.</param>
        /// <returns>A DataTable containing all business opportunities.</returns>
        public static DataTable ListBusinessOpportunitiesForCustomer(Guid customerId)
        {
            try
            {
                // The customer key is a Guid, so it is traced in its string form.
                Trace.Write("Processing the ListBusinessOpportunitiesForCustomer(" + customerId.ToString() +") data service.", className);

                //Open the database connection and initialize the command
                SqlConnection conn;
                SqlDataAdapter adapter;
                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllBusinessOpportunitiesForCustomer", out conn, out adapter);

                //fill the parameter list
                SqlParameter par = new SqlParameter("@IdCustomer", SqlDbType.UniqueIdentifier);
                par.Value = customerId;
                adapter.SelectCommand.Parameters.Add(par);

                //fill the data set
                DataSet ds = new DataSet();
                adapter.Fill(ds);

                //release the connection
                conn.Close();

                Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);

                return ds.Tables[0];
            }
            catch (SystemException ex)
            {
                throw new DataLayerException(ex);
            }
        }

        /// <summary>
		/// Retrieves all open business opportunities for a specified customer.
		/// </summary>
		/// <param name="customerId">The ID of the customer whom the resulted business opportunities are assigned.</param>
		/// <returns>A DataTable containing all open business opportunities.</returns>
		public static DataTable ListOpenBusinessOpportunitiesForCustomer(Guid customerId)
		{
			try
			{
				Trace.Write("Processing the ListOpenBusinessOpportunitiesForCustomer(" + customerId.ToString() +") data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				// This procedure is called with an "@IDCustomer" parameter, while the
				// all-opportunities variant above uses "@IdCustomer". Each name must match its own
				// procedure's declaration.
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllOpenBusinessOpportunitiesForCustomer", out conn, out adapter);

				//fill the parameter list
				SqlParameter par = new SqlParameter("@IDCustomer", SqlDbType.UniqueIdentifier);
				par.Value = customerId;
				adapter.SelectCommand.Parameters.Add(par);

				//fill the data set
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				//release the connection
				conn.Close();

				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
				return ds.Tables[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Retrieves all business opportunities.
		/// </summary>
		/// <returns>A DataTable containing all business opportunities.</returns>
		public static DataTable ListAllBusinessOpportunities()
		{
			try
			{
				Trace.Write("Processing the ListAllBusinessOpportunities() data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				// No parameters are added. The procedure decides which rows count as all business
				// opportunities.
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllBusinessOpportunities", out conn, out adapter);

				//fill the data set
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				//release the connection
				conn.Close();

				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
				return ds.Tables[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Retrieves all open business opportunities.
		/// </summary>
		/// <returns>A DataTable containing all open business opportunities, ordered by success probability in descending order.</returns>
		public static DataTable ListAllOpenBusinessOpportunities()
		{
			try
			{
				Trace.Write("Processing the ListAllOpenBusinessOpportunities() data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetAllOpenBusinessOpportunities", out conn, out adapter);

				//fill the data set
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				//release the connection
				conn.Close();

				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);
				return ds.Tables[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Creates a business opportunity with the specified data and insert it to the database.
		/// </summary>
		/// <param name="createdOpportunityData">The business opportunity data.</param>
		/// <returns>The newly created businessOpportunityDataSet.</returns>
		public static DataRow CreateBusinessOpportunity(IBusinessOpportunity createdOpportunityData)
		{
			try
			{
				Trace.Write("Processing the CreateBusinessOpportunity() data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				// The insert procedure receives only the fields set by
				// FillAdapterWithBusinessOpportunityData. It must return the stored row as its
				// first result set, because that row is what this method hands back.
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_InsertBusinessOpportunity", out conn, out adapter);
				FillAdapterWithBusinessOpportunityData(createdOpportunityData, adapter);

				//fill the data set
				DataSet ds = new DataSet();
				// The insert runs through Fill rather than ExecuteNonQuery so that the row the
				// procedure selects after inserting is captured.
				adapter.Fill(ds);

				//release the connection
				conn.Close();

				DataTable dt = ds.Tables[0];

				// No key exists yet for a new opportunity, so -1 is reported if the procedure
				// returns no row.
				if (dt == null || dt.Rows.Count == 0)
					throw new BusinessOpportunityNotFoundException(-1);

				return dt.Rows[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Updates an existing business opportunity with the specified data.
		/// </summary>
		/// <param name="updatedBusinessOpportunity">The business opportunity data.</param>
		/// <returns>The BusinessOpportunity.</returns>
		public static DataRow UpDateBusinessOpportunity(IBusinessOpportunity updatedBusinessOpportunity)
		{
			// -1 tells the overload below to take the key from the opportunity itself.
			return UpDateBusinessOpportunity(updatedBusinessOpportunity, -1);
		}

		/// <summary>
		/// Updates an existing business opportunity with the specified data.
		/// </summary>
		/// <param name="updatedBusinessOpportunity">The business opportunity data.</param>
		/// <param name="PrimaryId">The business opportunity primary id.</param>
		/// <returns>The BusinessOpportunity.</returns>
		public static DataRow UpDateBusinessOpportunity(IBusinessOpportunity updatedBusinessOpportunity, int PrimaryId)
		{
			try
			{
				Trace.Write("Processing the UpDateBusinessOpportunity() data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_UpDateBusinessOpportunity", out conn, out adapter);
				// The shared field parameters are added first. The key and modifier are appended
				// after them because the update procedure needs both and the insert procedure does
				// not.
				FillAdapterWithBusinessOpportunityData(updatedBusinessOpportunity, adapter);

                SqlParameter par = new SqlParameter("@BusinessOpportunityId", SqlDbType.Int);
                // -1 is the "no explicit key" value. Any other value, including 0, is sent
                // unchanged and overrides the opportunity's own PrimaryKey.
                if (PrimaryId == -1) PrimaryId = updatedBusinessOpportunity.PrimaryKey;
                par.Value = PrimaryId;
                adapter.SelectCommand.Parameters.Add(par);

                // The modifier ID is sent only on update. The insert procedure takes CreatorId
                // from the shared fields instead.
                SqlParameter par2 = new SqlParameter("@IdModifiedBy", SqlDbType.Int);
                par2.Value = updatedBusinessOpportunity.ModifiedById;
                adapter.SelectCommand.Parameters.Add(par2);

				//fill the data set
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				//release the connection
				conn.Close();

				DataTable dt = ds.Tables[0];

				// No returned row is treated as a missing opportunity, for example when the key
				// matches nothing.
				if (dt == null || dt.Rows.Count == 0)
					throw new BusinessOpportunityNotFoundException(updatedBusinessOpportunity.PrimaryKey);

				return dt.Rows[0];
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Deletes the specified business opportunity.
		/// </summary>
		/// <param name="businessOpportunity">The business opportunity you want to delete.</param>
		public static void DeleteBusinessOpportunity(IBusinessOpportunity businessOpportunity)
		{
			try
			{
				// Only the primary key is used, so the rest of the passed opportunity's data does
				// not affect which row is deleted.
				Trace.Write("Processing the DeleteBusinessOpportunity(" + businessOpportunity.PrimaryKey + ") data service.", className);

				//Open the connection and initialize the command and it's parameters
				SqlConnection conn;
				SqlCommand cmd;
				GetConnectionAndCommandForStoredProcedure("proc_ACT_DeleteBusinessOpportunity", out conn, out cmd);

				SqlParameter par = new SqlParameter("@IdBusinessOpportunity", SqlDbType.Int);
				par.Value = businessOpportunity.PrimaryKey;

				cmd.Parameters.Add(par);

				// Execute the command
				try
				{
					conn.Open();
					// The procedure's affected-row count is not checked, so deleting a key that does
					// not exist completes without error.
					cmd.ExecuteNonQuery();
				}
				finally
				{
					conn.Close();
				}
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Adds the specified contact person to specified business opportunity.
		/// </summary>
		/// <param name="opportunityId">The ID of the business opportunity.</param>
		/// <param name="contactPersonId">The ID of the contact person.</param>
		public static void AddContactPersonToBusinessOpportunity(int opportunityId, Guid contactPersonId)
		{
			try
			{
				Trace.Write("Processing the AddContactPersonToBusinessOpportunity(" + opportunityId + "," + contactPersonId.ToString() + ") data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlCommand cmd;
				GetConnectionAndCommandForStoredProcedure("proc_ACT_AddContactPersonToBusinessOpportunity", out conn, out cmd);

				//fill the parameter list
				SqlParameter par = new SqlParameter("@IdBusinessOpportunity", SqlDbType.Int);
				par.Value = opportunityId;
				cmd.Parameters.Add(par);

				SqlParameter par2 = new SqlParameter("@IdContactPerson", SqlDbType.UniqueIdentifier);
				par2.Value = contactPersonId;
				cmd.Parameters.Add(par2);

				//Execute the command
				try
				{
					conn.Open();
					// The affected-row count is read but not acted on. Adding a link that already
					// exists does not fail here, and neither does a link the procedure refuses; any
					// rule against duplicates must come from the procedure or its constraints.
					int numberOfAffectedRows = cmd.ExecuteNonQuery();
				}
				finally
				{
					//release the connection
					conn.Close();
				}
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Removes a specified contact person from a business opportunity.
		/// </summary>
		/// <param name="opportunityId">The ID of the business opportunity.</param>
		/// <param name="contactPersonId">The ID of the contact person.</param>
		public static void RemoveContactPersonFromBusinessOpportunity(int opportunityId, Guid contactPersonId)
		{
			try
			{
				Trace.Write("Processing the RemoveContactPersonFromBusinessOpportunity(" + opportunityId + "," + contactPersonId.ToString() + ") data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlCommand cmd;
				GetConnectionAndCommandForStoredProcedure("proc_ACT_RemoveContactPersonFromBusinessOpportunity", out conn, out cmd);

				//fill the parameter list
				SqlParameter par = new SqlParameter("@IdBusinessOpportunity", SqlDbType.Int);
				par.Value = opportunityId;
				cmd.Parameters.Add(par);

				SqlParameter par2 = new SqlParameter("@IdContactPerson", SqlDbType.UniqueIdentifier);
				par2.Value = contactPersonId;
				cmd.Parameters.Add(par2);

				//Execute the command
				try
				{
					conn.Open();
					// As with adding, removing a link that does not exist completes without error at
					// this level.
					int numberOfAffectedRows = cmd.ExecuteNonQuery();
				}
				finally
				{
					//release the connection
					conn.Close();
				}
			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Retrieves the list of contact people affected to the specified business opportunity.
		/// </summary>
		/// <param name="opportunityId">The ID of the business opportunity.</param>
		/// <returns>The list of contact persons for the specified business opportunity.</returns>
		public static DataTable ListContactPersonsForBusinessOpportunity(int opportunityId)
		{
			try
			{
				Trace.Write("Processing the ListContactPersonsForBusinessOpportunity(" + opportunityId + ") data service.", className);

				//Open the database connection and initialize the command
				SqlConnection conn;
				SqlDataAdapter adapter;
				GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetContactPersonsForBusinessOpportunity", out conn, out adapter);

				//fill the parameter list
				SqlParameter par = new SqlParameter("@IdBusinessOpportunity", SqlDbType.Int);
				par.Value = opportunityId;
				adapter.SelectCommand.Parameters.Add(par);

				//Execute the command
				DataSet ds = new DataSet();
				try
				{
					conn.Open();
					adapter.Fill(ds);
				}
				finally
				{
					//release the connection
					conn.Close();
				}

				Trace.Write("Returned resultset contains " + ds.Tables[0].Rows.Count + " items.", className);

				return ds.Tables[0];

			}
			catch (SystemException ex)
			{
				throw new DataLayerException(ex);
			}
		}

		/// <summary>
		/// Takes a business opportunity and fills an SqlDataAdapter object.
		/// </summary>
		/// <param name="opportunity">The business opportunity.</param>
		/// <param name="adapter">The SqlDataAdapter.</param>
		public static void FillAdapterWithBusinessOpportunityData(IBusinessOpportunity opportunity, SqlDataAdapter adapter)
		{
            // Fill the parameter list
            adapter.SelectCommand.Parameters.Add(new SqlParameter("@BackPayInPercent", SqlDbType.Int)).Value = opportunity.BackPayInPercent;

            // This method only appends parameters and runs nothing. The caller executes the
            // command and owns the connection.
            SqlParameter par = new SqlParameter("@ExternalId", SqlDbType.UniqueIdentifier);
			par.Value = opportunity.ExternalId;
			adapter.SelectCommand.Parameters.Add(par);

			// The Name length comes from the entity's maximum-length setting, so the parameter
			// size follows the business limit.
			SqlParameter par2 = new SqlParameter("@Name", SqlDbType.NVarChar, Convert.ToInt32(BusinessOpportunity.BusinessOpportunityStringsMaximumLengths.Name));
			par2.Value = opportunity.Name;
			adapter.SelectCommand.Parameters.Add(par2);
			
			SqlParameter par3 = new SqlParameter("@Description", SqlDbType.NText);
			// The converter decides how an unset description is sent; the same applies to every
			// GetStringValue, GetIntegerValue and GetNullableDateTimeValue call below.
			par3.Value = BusinessToDatabaseTypesConverter.GetStringValue(opportunity.Description);
			adapter.SelectCommand.Parameters.Add(par3);
			
			SqlParameter par4 = new SqlParameter("@CustomerId", SqlDbType.UniqueIdentifier);
			par4.Value = opportunity.CustomerId;
			adapter.SelectCommand.Parameters.Add(par4);

			SqlParameter par5 = new SqlParameter("@BusinessGoalId", SqlDbType.Int);
			par5.Value = BusinessToDatabaseTypesConverter.GetIntegerValue(opportunity.GoalId);
			adapter.SelectCommand.Parameters.Add(par5);

			SqlParameter par6 = new SqlParameter("@BusinessOpportunityPhaseId", SqlDbType.Int);
			par6.Value = BusinessToDatabaseTypesConverter.GetIntegerValue(opportunity.PhaseId);
			adapter.SelectCommand.Parameters.Add(par6);
			
			SqlParameter par7 = new SqlParameter("@ExpectedReceipts", SqlDbType.Money);
			// ExpectedReceipts is sent as-is with no unset check, unlike ExpectedCosts below.
			par7.Value = opportunity.ExpectedReceipts;
			adapter.SelectCommand.Parameters.Add(par7);

			SqlParameter par8 = new SqlParameter("@ExpectedCosts", SqlDbType.Money);
			// A negative cost means "not given" and is stored as NULL, while zero is a real value.
			// For example, -1 is stored as NULL and 0 is stored as 0.
			if (opportunity.ExpectedCosts > -1) 
				par8.Value = opportunity.ExpectedCosts;
			else
				par8.Value = DBNull.Value;
			adapter.SelectCommand.Parameters.Add(par8);

			SqlParameter par9 = new SqlParameter("@ExpectedContractDate", SqlDbType.DateTime);
			// The contract date is sent directly. The launch date below goes through the nullable
			// converter, so only the launch date can be left unset this way.
			par9.Value = opportunity.ExpectedContractDate;
			adapter.SelectCommand.Parameters.Add(par9);

			SqlParameter par10 = new SqlParameter("@ExpectedLaunchDate", SqlDbType.DateTime);
			par10.Value = BusinessToDatabaseTypesConverter.GetNullableDateTimeValue(opportunity.ExpectedLaunchDate);
			adapter.SelectCommand.Parameters.Add(par10);

			SqlParameter par11 = new SqlParameter("@SuccessProbability", SqlDbType.TinyInt);
			// SQL TinyInt holds only 0 to 255, so a probability outside that range fails when the
			// command runs.
			par11.Value = opportunity.SuccessProbability;
			adapter.SelectCommand.Parameters.Add(par11);

			SqlParameter par12 = new SqlParameter("@Quality", SqlDbType.TinyInt);
			// Quality is cast to byte to match the TinyInt column. The cast keeps only the low
			// byte of the value.
			par12.Value = (byte)opportunity.Quality;
			adapter.SelectCommand.Parameters.Add(par12);

			SqlParameter par13 = new SqlParameter("@CreatorId", SqlDbType.Int);
			par13.Value = opportunity.CreatorId;
			adapter.SelectCommand.Parameters.Add(par13);

			SqlParameter par14 = new SqlParameter("@AccountManagerId", SqlDbType.Int);
			par14.Value = opportunity.AccountManagerId;
			adapter.SelectCommand.Parameters.Add(par14);

			SqlParameter par15 = new SqlParameter("@OpportunitySourceId", SqlDbType.Int);
			par15.Value = opportunity.SourceId;
			adapter.SelectCommand.Parameters.Add(par15);

			SqlParameter par16 = new SqlParameter("@ProductId", SqlDbType.Int);
			par16.Value = BusinessToDatabaseTypesConverter.GetIntegerValue(opportunity.ProductId);
			adapter.SelectCommand.Parameters.Add(par16);

			SqlParameter par17 = new SqlParameter("@BusinessAreaId", SqlDbType.Int);
			par17.Value = BusinessToDatabaseTypesConverter.GetIntegerValue(opportunity.AreaId);
			adapter.SelectCommand.Parameters.Add(par17);

			// Optional - create the parameter list for the cancelation reasons only if needed.
			if (opportunity.CancelationReasonId > 0)
			{
				SqlParameter par18 = new SqlParameter("@CancelationReasonId", SqlDbType.Int);
				par18.Value = BusinessToDatabaseTypesConverter.GetIntegerValue(opportunity.CancelationReasonId);
				adapter.SelectCommand.Parameters.Add(par18);
			}
			
			// The reason text is always sent, even when no reason ID is, and is limited to 1000
			// characters.
			SqlParameter par19 = new SqlParameter("@CancelationReasonText", SqlDbType.NVarChar, 1000);
			par19.Value = BusinessToDatabaseTypesConverter.GetStringValue(opportunity.CancelationReasonText);
			adapter.SelectCommand.Parameters.Add(par19);
		}

        /// <summary>
        /// This removes contact-person links for the given opportunity; which rows the procedure
        /// affects is decided in the procedure. The using block disposes the portal connection even
        /// when the command throws.
        /// </summary>
        public static void DeleteBOContactPerson(int BOId)
        {
            using (SqlConnection conn = Connections.Portal)
            {
                SqlCommand com = new SqlCommand("proc_ACT_DeleteBOContactPerson", conn);
                com.CommandType = CommandType.StoredProcedure;
                SqlParameter par = new SqlParameter("@IdBusinessOpportunity", SqlDbType.Int);
                par.Value = BOId;
                com.Parameters.Add(par);
                conn.Open();
                com.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// No parameters are needed. The rows are read through the helper's own connection, not the
        /// Connections.Portal one opened by the using block.
        /// </summary>
        public static DataTable GetBOCancelationReasons()
        {
            using (SqlConnection conn = Connections.Portal)
            {
                SqlConnection con1;
                SqlDataAdapter adapter;
                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetBusinessOpportunityCancelationReasons", out con1, out adapter);
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                con1.Close();
                return ds.Tables[0];
            }
        }

        /// <summary>
        /// Retrieves the list of contracts for the specified customer.
        /// </summary>
        /// <param name="idCustomer">The ID of the customer.</param>
        /// <returns>The list of contracts for the specified customer.</returns>
        public static DataTable GetBusinessOpportunityContracts(Guid idCustomer)
        {
            using (SqlConnection conn = Connections.Portal)
            {
                SqlConnection con1;
                SqlDataAdapter adapter;
                // Customer contracts are read through the helper's own connection and adapter. The
                // using block only disposes the Connections.Portal instance.
                GetConnectionAndAdapterForStoredProcedure("proc_ACT_GetBusinessOpportunityContracts", out con1, out adapter);
                SqlParameter par = new SqlParameter("@IdCustomer", SqlDbType.UniqueIdentifier);
                par.Value = idCustomer;
                adapter.SelectCommand.Parameters.Add(par);
                DataSet ds = new DataSet();
                adapter.Fill(ds);
                con1.Close();
                return ds.Tables[0];
            }
        }
    }
}
