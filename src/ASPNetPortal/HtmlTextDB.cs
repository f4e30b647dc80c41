using System;
using System.Data ;
using System.Data.SqlClient ;
using System.Web.SessionState ;

using Dorledex;

namespace ASPNetPortal
{
 	/// <summary>
	/// This class encapsulates all the data logic for
	/// the Portal HTML module.
	/// </summary>
	public class HtmlTextDB
	{
		/// <summary>
		/// Uses the culture stored in the session; the returned reader must be closed by the caller
		/// to release the connection.
		/// </summary>
		public SqlDataReader GetHtmlText(int moduleId)
		{

		// The session culture name is passed on, so the overload below never needs its own
		// fallback for this path.
		return GetHtmlText(moduleId,CulturesDB.SetCultureInfoFromSession().Name);
		}

		/// <summary>
		/// The GetHtmlText method returns a SqlDataReader containing
		/// HTML content associated with the passed in module.
		/// </summary>
		public SqlDataReader GetHtmlText(int moduleId, string cultureName)
		{
			// A null, empty or whitespace-only culture name falls back to the session culture. Any
			// other value is sent as given and cut to the 10-character parameter size.
			if (cultureName == null)
				cultureName = CulturesDB.SetCultureInfoFromSession().Name;
			else if (cultureName.Trim().Length == 0)
				cultureName = CulturesDB.SetCultureInfoFromSession().Name;
		
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("GetHtmlText", myConnection);

			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;

			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleId);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = cultureName;
			myCommand.Parameters.Add(parameterCulture);
			
			// Execute the command
			myConnection.Open();
			// CloseConnection ties the connection to the reader. The connection stays open until
			// the caller closes or disposes the returned reader.
			return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
		}

		/// <summary>
		/// Fill opens and closes the connection itself, so no explicit Open or Close is needed
		/// here. The caller may pass -1 as itemId, as the overload below does.
		/// </summary>
		public DataSet GetParameters(int moduleId,int itemId,string cultureName)
		{
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetTemplateValue", myConnection);
			
			// Mark the Command as a SPROC
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleId", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			myCommand.SelectCommand.Parameters.Add(parameterModuleId);
			
			SqlParameter parameterItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.SelectCommand.Parameters.Add(parameterItemId);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = cultureName;
			myCommand.SelectCommand.Parameters.Add(parameterCulture);
			
			// Execute the command
			DataSet result = new DataSet();
			// Each result set the procedure returns becomes its own table in the DataSet.
			myCommand.Fill(result);

			return result;
		}

		/// <summary>
		/// Passes -1 as the item id, the same value every short overload in this class sends for
		/// itemId.
		/// </summary>
		public DataSet GetParameters(int moduleId, string cultureName)
		{
		return GetParameters(moduleId,-1,cultureName);
		}


		/// <summary>
		/// The UpdateParameter method updates the value of a particular HTML 
		/// module parameter id based on the moduleId and index.
		/// </summary>
		public void UpdateParameter(int moduleId, int index, string val,int itemId, string cultureName)
		{ 
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UpdateTemplateValue", myConnection);
			
			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;
			
			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleId", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleId);
			
			SqlParameter parameterIndex = new SqlParameter("@Index", SqlDbType.Int, 4);
			parameterIndex.Value = index;
			myCommand.Parameters.Add(parameterIndex);

			SqlParameter parameterValue = new SqlParameter("@Value", SqlDbType.NVarChar, 256);
			parameterValue.Value = val;
			myCommand.Parameters.Add(parameterValue);

			SqlParameter parameterItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.Parameters.Add(parameterItemId);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = cultureName;
			myCommand.Parameters.Add(parameterCulture);
			
			// Execute the command
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			// Close is reached only when ExecuteNonQuery succeeds.
			myConnection.Close();
		}

		/// <summary>
		/// Uses -1 as the item id, matching the other short overloads.
		/// </summary>
		public void UpdateParameter(int moduleId, int index, string val, string cultureName)
		{
		UpdateParameter(moduleId, index, val,-1,cultureName);
		}


		/// <summary>
		/// Removes the template value at the given index for the module, item and culture.
		/// </summary>
		public void DeleteParameter(int moduleId, int index,int itemId, string cultureName)
		{ 
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("DeleteTemplateValue", myConnection);
			
			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;
			
			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleId", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleId);
			
			SqlParameter parameterIndex = new SqlParameter("@Index", SqlDbType.Int, 4);
			parameterIndex.Value = index;
			myCommand.Parameters.Add(parameterIndex);

			SqlParameter parameterItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.Parameters.Add(parameterItemId);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = cultureName;
			myCommand.Parameters.Add(parameterCulture);
			
			// Execute the command
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}

		/// <summary>
		/// Uses -1 as the item id, matching the other short overloads.
		/// </summary>
		public void DeleteParameter(int moduleId, int index, string cultureName)
		{
		DeleteParameter(moduleId, index, -1, cultureName);
		}


		/// <summary>
		/// No index is passed; the stored procedure receives only module, value, item and culture.
		/// </summary>
		public void AddParameter(int moduleId, string val,int itemId, string cultureName)
		{ 
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("AddTemplateValue", myConnection);
			
			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;
			
			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleId", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleId);

			SqlParameter parameterValue = new SqlParameter("@Value", SqlDbType.NVarChar, 256);
			parameterValue.Value = val;
			myCommand.Parameters.Add(parameterValue);

			SqlParameter parameterItemId = new SqlParameter("@ItemId", SqlDbType.Int, 4);
			parameterItemId.Value = itemId;
			myCommand.Parameters.Add(parameterItemId);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = cultureName;
			myCommand.Parameters.Add(parameterCulture);
			
			// Execute the command
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}

		/// <summary>
		/// Uses -1 as the item id, matching the other short overloads.
		/// </summary>
		public void AddParameter(int moduleId, string val, string cultureName)
		{
		AddParameter(moduleId,val,-1,cultureName);
		}


		/// <summary>
		/// The UpdateHtmlText method updates the database with the passed in
		/// desktop Html and mobile Html content.
		/// </summary>
		public void UpdateHtmlText(int moduleId, string desktopHtml, string mobileSummary, string mobileDetails, string createdByUser,string category) 
		{
		// The culture always comes from the session here. A caller that needs another culture uses
		// the overload that takes cultureName.
		UpdateHtmlText(moduleId,desktopHtml,mobileSummary,mobileDetails,createdByUser,CulturesDB.SetCultureInfoFromSession().Name,category);
		}

		/// <summary>
		/// The UpdateHtmlText method updates the database with the passed in
		/// desktop Html and mobile Html content.
		/// </summary>
		public void UpdateHtmlText(int moduleId, string desktopHtml, string mobileSummary, string mobileDetails, string createdByUser, string cultureName, string category) 
		{
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("UpdateHtmlText", myConnection);

			// Mark the Command as a SPROC
			myCommand.CommandType = CommandType.StoredProcedure;
	
			// Add Parameters to SPROC
			SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
			parameterModuleId.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleId);
	
			// NText carries no length limit, so whole HTML documents are passed unchanged.
			SqlParameter parameterDesktopHtml = new SqlParameter("@DesktopHtml", SqlDbType.NText);
			parameterDesktopHtml.Value = desktopHtml;
			myCommand.Parameters.Add(parameterDesktopHtml);

			SqlParameter parameterMobileSummary = new SqlParameter("@MobileSummary", SqlDbType.NText);
			parameterMobileSummary.Value = mobileSummary;
			myCommand.Parameters.Add(parameterMobileSummary);

			SqlParameter parameterMobileDetails = new SqlParameter("@MobileDetails", SqlDbType.NText);
			parameterMobileDetails.Value = mobileDetails;
			myCommand.Parameters.Add(parameterMobileDetails);

			SqlParameter parameterUserName = new SqlParameter("@UserName", SqlDbType.NVarChar, 100);
			parameterUserName.Value = createdByUser;
			myCommand.Parameters.Add(parameterUserName);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			parameterCulture.Value = cultureName;
			myCommand.Parameters.Add(parameterCulture);

			// The category is limited to 50 characters by the parameter size.
			SqlParameter parameterCategory = new SqlParameter("@Category", SqlDbType.NVarChar, 50);
			parameterCategory.Value = category;
			myCommand.Parameters.Add(parameterCategory);

			// Execute the command
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}


        /// <summary>
        /// The GetHtmlTextByFulltext method returns a SqlDataReader containing
        /// search HTML content associated with the passed in search text.
        /// </summary>
        public SqlDataReader GetHtmlTextByFulltext(string searchText) 
        {
		
            // Create Instance of Connection and Command Object
            SqlConnection myConnection = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("GetHtmlTextByFulltext", myConnection);

            // Mark the Command as a SPROC
            myCommand.CommandType = CommandType.StoredProcedure;

           // Add Parameters to SPROC
            SqlParameter parameterSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
            parameterSearchText.Value = searchText;
            myCommand.Parameters.Add(parameterSearchText);

            // Execute the command
            myConnection.Open();
            // The connection stays open until the returned reader is closed.
            return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }
        /// <summary>
        /// The GetHtmlTextByFulltext_MSDE method returns a SqlDataReader containing
        /// search HTML content associated with the passed in search text.
        /// </summary>
        public SqlDataReader GetHtmlTextByFulltext_MSDE(string searchText) 
        {
		
            // Create Instance of Connection and Command Object
            SqlConnection myConnection = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("GetHtmlTextByFulltext_MSDE", myConnection);

            // Mark the Command as a SPROC
            myCommand.CommandType = CommandType.StoredProcedure;

           // Add Parameters to SPROC
            SqlParameter parameterSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
            parameterSearchText.Value = searchText;
            myCommand.Parameters.Add(parameterSearchText);

            // Execute the command
            myConnection.Open();
            // The connection stays open until the returned reader is closed.
            return myCommand.ExecuteReader(CommandBehavior.CloseConnection);
        }


        /// <summary>
        /// The GetHtmlTextByFulltextToDataTable method returns a DataTable containing
        /// HTML content associated with the passed in search text.
        /// </summary>
        public DataTable GetHtmlTextByFulltextToDataTable(string searchText) 
		{
		    // Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
            SqlDataAdapter myCommand = new SqlDataAdapter("GetHtmlTextByFulltext", myConnection);

            // Mark the Command as a SPROC
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

 			//Add Parameters to SPROC
            SqlParameter parameterSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
            parameterSearchText.Value = searchText;
            myCommand.SelectCommand.Parameters.Add(parameterSearchText);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			// Results are limited to the session culture.
			parameterCulture.Value = CulturesDB.SetCultureInfoFromSession().Name;
			myCommand.SelectCommand.Parameters.Add(parameterCulture);



			// Create datatable and fill it with the results of the stored procedure execution.
			DataTable myDT = new DataTable();
			// The columns are predeclared so their types are fixed before Fill. TabId, ModuleDefId
			// and ModuleId must come back from the procedure, because the security checks read
			// them.
			myDT.Columns.Add("IdHtmlText",typeof(Int32));
			myDT.Columns.Add("ModuleId",typeof(Int32));
			myDT.Columns.Add("DesktopHTML");
			myDT.Columns.Add("CreatedByUser");
			myDT.Columns.Add("CreatedDate",typeof(DateTime));
			myDT.Columns.Add("Culture");
			myDT.Columns.Add("Category");
			myDT.Columns.Add("TabId",typeof(Int32));
			myDT.Columns.Add("ModuleDefId",typeof(Int32));

			// Fill accepts changes by default, so every filled row starts as Unchanged.
			myCommand.Fill(myDT);

			// Apply the security model
			if (myDT.Rows.Count > 0)
			{
				// Delete on an Unchanged row only marks it as Deleted and does not remove it. This
				// lets the foreach keep enumerating Rows without a collection-modified error.
				foreach (DataRow myDR in myDT.Rows)
				{
					// The nested checks stop at the first failed one, so the later role lookups
					// run only for rows that passed the earlier checks.
					if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAccessAuthorizedRoles(Convert.ToInt32(myDR["TabId"]))))
						if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetModuleDefinitionAccessPermissionRoles(Convert.ToInt32(myDR["ModuleDefId"]))))
							if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetAuthorizedAccessRolesForSingleModuleInstance(Convert.ToInt32(myDR["ModuleId"]))))
							{}
							else
							{
								// The user passes the tab and definition checks but not the module
								// instance check.
								myDR.Delete();
							}
						else
						{
							// The user fails the module definition check.
							myDR.Delete();
						}
					else
					{
						// The user fails the tab check.
						myDR.Delete();
					}
				}
				// Commit the deletions
				myDT.AcceptChanges();
			}
	

			// AcceptChanges above physically removes the rows marked as Deleted, so the caller
			// sees only permitted rows.
			return myDT;
		}

        /// <summary>
        /// The GetHtmlTextByFulltextToDataTable_MSDE method returns a DataTable containing
        /// HTML content associated with the passed in search text.
        /// </summary>
        public DataTable GetHtmlTextByFulltextToDataTable_MSDE(string searchText) 
        {
            // Create Instance of Connection and Command Object
            SqlConnection myConnection = Connections.Portal;
            SqlDataAdapter myCommand = new SqlDataAdapter("GetHtmlTextByFulltext_MSDE", myConnection);

            // Mark the Command as a SPROC
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

            //Add Parameters to SPROC
            SqlParameter parameterSearchText = new SqlParameter("@SearchText", SqlDbType.NVarChar, 1000);
            parameterSearchText.Value = searchText;
            myCommand.SelectCommand.Parameters.Add(parameterSearchText);

			SqlParameter parameterCulture = new SqlParameter("@Culture", SqlDbType.NVarChar, 10);
			// Results are limited to the session culture.
			parameterCulture.Value = CulturesDB.SetCultureInfoFromSession().Name;
			myCommand.SelectCommand.Parameters.Add(parameterCulture);


			// Create datatable and fill it with the results of the stored procedure execution.
			DataTable myDT = new DataTable();
			// The column set must stay identical to the non-MSDE variant so callers can use either
			// result.
			myDT.Columns.Add("IdHtmlText",typeof(Int32));
			myDT.Columns.Add("ModuleId",typeof(Int32));
			myDT.Columns.Add("DesktopHTML");
			myDT.Columns.Add("CreatedByUser");
			myDT.Columns.Add("CreatedDate",typeof(DateTime));
			myDT.Columns.Add("Culture");
			myDT.Columns.Add("Category");
			myDT.Columns.Add("TabId",typeof(Int32));
			myDT.Columns.Add("ModuleDefId",typeof(Int32));

			// The rows start as Unchanged, so Delete inside the loop only marks them.
			myCommand.Fill(myDT);

			// Apply the security model
			if (myDT.Rows.Count > 0)
			{
				// Marking rows as Deleted does not change the Rows collection during enumeration.
				foreach (DataRow myDR in myDT.Rows)
				{
					if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetTabAccessAuthorizedRoles(Convert.ToInt32(myDR["TabId"]))))
						if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetModuleDefinitionAccessPermissionRoles(Convert.ToInt32(myDR["ModuleDefId"]))))
							if (PortalSecurity.IsInRoles(Dorledex.PortalSecurity.GetAuthorizedAccessRolesForSingleModuleInstance(Convert.ToInt32(myDR["ModuleId"]))))
							{}
							else
							{
								myDR.Delete();
							}
						else
						{
							myDR.Delete();
						}
					else
					{
						myDR.Delete();
					}
				}
				// Commit the deletions
				myDT.AcceptChanges();
			}

			// The deleted rows have already been removed by AcceptChanges.
			return myDT;
		}

	}




}
