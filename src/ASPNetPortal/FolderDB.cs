/*
 * Wraps the stored procedures behind a document folder tree and turns per-folder role strings into
 * access answers for the current user. The read, write and admin checks each load the folder row
 * through GetFolderById, fall back to portal-wide default roles when there is no row or the roles
 * column is null, and let PortalSecurity.IsInRoles decide. GetFolderRights ORs those three answers
 * and the database delete check into FolderRights flags. The remaining methods each run one
 * procedure on Connections.Portal and return its rows, a scalar read as yes or no, an output
 * parameter value, or nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Ixleria.Torlafen.Activities.Shared;

namespace ASPNetPortal
{
	/// <summary>
	/// Holds no fields; the static id-based checks create a throwaway instance on each call just to
	/// reach the instance query methods.
	/// </summary>
	public class FolderDB
	{
        #region Enums

        /// <summary>
        /// Each base right owns one bit, so every combined name is just an OR of them: ReadWrite =
        /// 0x01|0x02 = 0x03, and AllRights = 0x0F. Test a right with a bitwise AND rather than an
        /// equality comparison, since a result such as ReadAdmin equals neither Read nor Admin.
        /// </summary>
        [Flags]
        public enum FolderRights
        {
            NoRights = 0x00,
            Read = 0x01,
            Write = 0x02,
            Delete = 0x04,
            Admin = 0x08,
            ReadWrite = Read | Write,
            ReadDelete = Read | Delete,
            ReadAdmin = Read | Admin,
            WriteDelete = Write | Delete,
            WriteAdmin = Write | Admin,
            DeleteAdmin = Delete | Admin,
            ReadWriteDelete = Read | Write | Delete,
            ReadWriteAdmin = Read | Write | Admin,
            ReadDeleteAdmin = Read | Delete | Admin,
            WriteDeleteAdmin = Write | Delete | Admin,
            AllRights = Read | Write | Delete | Admin,
        };
        #endregion
        public FolderDB()
		{

        }

        #region info

        /// <summary>
        /// Makes four independent lookups: three GetFolderById queries through the read, write and
        /// admin checks, plus proc_DOCS_CanDeleteFolder unless the id is 0 or -1. For -1 none of
        /// these queries run, because GetFolderById returns null and the checks use default roles.
        /// Example: read and delete allowed, write and admin refused gives 0x01|0x04 = ReadDelete.
        /// </summary>
        public static FolderRights GetFolderRights(int folderId)
        {
            FolderDB db = new FolderDB();
            bool canRead = CanReadFolder(folderId);
            bool canWrite = CanWriteToFolder(folderId);
            bool canDelete = db.CanDeleteFolder(folderId);
            bool canAdmin = CanAdminFolder(folderId);

            FolderRights res = FolderRights.NoRights;
           
            if (canRead)    res |= FolderRights.Read;
            if (canWrite)   res |= FolderRights.Write;
            if (canDelete)  res |= FolderRights.Delete;
            if (canAdmin)   res |= FolderRights.Admin;

            return res;

        }

        /// <summary>
        /// Same flag assembly as the id overload, for callers that already know the four answers,
        /// so no query runs.
        /// </summary>
        internal static FolderRights GetFolderRights(bool canRead, bool canWrite, bool canDelete, bool canAdmin)
        {
            FolderRights res = FolderRights.NoRights;

            if (canRead)    res |= FolderRights.Read;
            if (canWrite)   res |= FolderRights.Write;
            if (canDelete)  res |= FolderRights.Delete;
            if (canAdmin)   res |= FolderRights.Admin;

            return res;
        }

        public static bool CanReadFolder(int folderId)
        {
            FolderDB folderDB = new FolderDB();
            DataRow folderRow = folderDB.GetFolderById(folderId);

            // Falls back to DefaultFolderReadRoles only when the row is null (id -1 or unknown) or
            // ReadRoles is a database null; an empty string stored in the column is passed to
            // IsInRoles as it is. The empty-string prefix turns the column value into a string.
            string roles = (folderRow == null || folderRow.IsNull("ReadRoles")) ?
                DefaultFolderReadRoles : "" + folderRow["ReadRoles"];
            
            return PortalSecurity.IsInRoles(roles);
            
        }

        /// <summary>
        /// Null or empty text means no folder, so the default read roles decide; any other text
        /// goes through int.Parse, which throws FormatException for non-numeric input.
        /// </summary>
        public static bool CanReadFolder (string folderId)
        {
            if (folderId == null || folderId.Length == 0)
                    {
                string roles = DefaultFolderReadRoles;
                return PortalSecurity.IsInRoles(roles);
            }
            else
                return CanReadFolder(int.Parse(folderId));
        }

        public static bool CanReadFolder (string roles, string defaultRoles)
        {
		    // Here an empty roles string also falls back to the defaults, unlike the id overloads,
		    // which fall back only on a database null.
		    if (null == roles || roles == string.Empty)
			    roles = defaultRoles;

		    return PortalSecurity.IsInRoles(roles);
        }

        public static bool CanWriteToFolder(int folderId)
        {
            FolderDB folderDB = new FolderDB();
            DataRow folderRow = folderDB.GetFolderById(folderId);

            // Same fallback as the read check: no row or a null WriteRoles column means
            // DefaultFolderWriteRoles, while a stored empty string is used as is.
            string roles = (folderRow == null || folderRow.IsNull("WriteRoles")) ?
               DefaultFolderWriteRoles : "" + folderRow["WriteRoles"];

            return PortalSecurity.IsInRoles(roles);
        }

        public static bool CanWriteToFolder(string roles, string defaultRoles)
        {
		    // Identical logic to CanReadFolder(string, string); the read/write distinction lives
		    // only in which role strings the caller passes.
		    if (null == roles || roles == string.Empty)
			    roles = defaultRoles;

            return PortalSecurity.IsInRoles(roles);
        }

        public static bool CanAdminFolder(string roles, string defaultRoles)
        {
            // Same null-or-empty fallback as the other two role-string overloads.
            if (null == roles || roles == string.Empty)
                roles = defaultRoles;

            return PortalSecurity.IsInRoles(roles);
        }

        public static bool CanAdminFolder(int folderId)
        {
            FolderDB folderDB = new FolderDB();
            DataRow folderRow = folderDB.GetFolderById(folderId);

            // No row or a null AdminRoles column falls back to DefaultFolderAdminRoles; otherwise
            // the stored text is used even if empty.
            string roles = (folderRow == null || folderRow.IsNull("AdminRoles")) ?
               DefaultFolderAdminRoles : "" + folderRow["AdminRoles"];

            return PortalSecurity.IsInRoles(roles);
        }

        public bool CanDeleteFolder(int folderId)
        {
            // 0 and -1 are refused before any query, so neither id can ever be reported deletable.
            if (folderId == 0 || folderId == -1)
                return false;

            SqlConnection myConnection = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_DOCS_CanDeleteFolder", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            // Add Parameters to SPROC
            SqlParameter parameterfolderId = new SqlParameter("@FolderID", SqlDbType.Int, 4);
            parameterfolderId.Value = folderId;
            myCommand.Parameters.Add(parameterfolderId);

            myConnection.Open();

            // ExecuteScalar yields the first column of the first row, which the cast requires to
            // be an int; 0 means the folder can be deleted and any other number means it cannot.
            int moveOn = (int)myCommand.ExecuteScalar();
            myConnection.Close();

            if(moveOn==0)
            return true;
            else
            return false;
        }

        /// <summary>
        /// Decides from the in-memory tree with no query: ids 0 and -1 are refused, and so is any
        /// folder whose Folders or Documents list holds an entry. The answer depends on those lists
        /// having been filled before the call; on a freshly built Folder both are empty, so any
        /// other id returns true.
        /// </summary>
        public static bool CanDeleteFolder(Folder folder)
        {
            if (folder.FolderId == 0 || folder.FolderId == -1)
                return false;
            
            if (folder.Folders.Count > 0 || folder.Documents.Count > 0)
                return false;

            return true;
        }

        #endregion

        #region GetProperties

        /// <summary>
        /// Looked up through PortalSecurity on every get, with nothing cached here, so each
        /// fallback in the checks repeats the call.
        /// </summary>
        public static string DefaultFolderReadRoles
        {
            get
            {
                return PortalSecurity.GetDefaultFolderRoles("Read");
            }
        }

        public static string DefaultFolderWriteRoles
        {
            get
            {
                return PortalSecurity.GetDefaultFolderRoles("Write");
            }
        }

        public static string DefaultFolderAdminRoles
        {
            get
            {
                return PortalSecurity.GetDefaultFolderRoles("Admin");
            }
        }

        /// <summary>
        /// Fetches all three defaults in one procedure call through output parameters of up to 256
        /// characters each.
        /// </summary>
        internal static void DefaultFolderRWARoles(out string defaultFolderReadRoles, out string defaultFolderWriteRoles, out string defaultFolderAdminRoles)
        {
            SqlConnection myConnection = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("GetRWADefaultFolderRoles", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            SqlParameter parameterReadRoles = new SqlParameter("@ReadRoles", SqlDbType.NVarChar, 256);
            parameterReadRoles.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterReadRoles);

            SqlParameter parameterWriteRoles = new SqlParameter("@WriteRoles", SqlDbType.NVarChar, 256);
            parameterWriteRoles.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterWriteRoles);

            SqlParameter parameterAdminRoles = new SqlParameter("@AdminRoles", SqlDbType.NVarChar, 256);
            parameterAdminRoles.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterAdminRoles);

            myConnection.Open();
            myCommand.ExecuteNonQuery();
            myConnection.Close();
            // Output values stay on the parameter objects after Close, so reading them here works;
            // ToString turns a database null into an empty string.
            defaultFolderReadRoles = parameterReadRoles.Value.ToString();
            defaultFolderWriteRoles= parameterWriteRoles.Value.ToString();
            defaultFolderAdminRoles=parameterAdminRoles.Value.ToString();
        }
        
        #endregion
        //-------------------------------------------------------------------------------------------------------------------------        
        public DataSet GetDocumentsTreeData()
        {
            // Create Instance of Connection and Command Object
            SqlConnection myConnection = Connections.Portal;
			// Takes no parameters; every result set the procedure produces becomes its own table
			// in the returned DataSet.
			SqlDataAdapter myCommand = new SqlDataAdapter("GetDocumentsTreeData", myConnection);
			
			// Mark the Command as a SPROC
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			// Create and Fill the DataSet
			DataSet myDataSet = new DataSet();
			// Fill opens a closed connection and closes it again when done, which is why this
			// method, GetRootFolders and GetSubfolders never call Open or Close.
			myCommand.Fill(myDataSet);
			
			// Return the DataSet
			return myDataSet;
        }

        //-------------------------------------------------------------------------------------------------------------------------       
        public DataRowCollection GetRootFolders()
        {
			
			SqlConnection myConnection = Connections.Portal;
			// Uses the same GetFolder procedure as GetSubfolders but with no @ParentID, so which
			// folders count as roots is decided by the procedure when that parameter is absent.
			SqlDataAdapter myCommand = new SqlDataAdapter("GetFolder", myConnection);
			
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet);
		 
     	    // Only the first result table is read, and any later tables are dropped. An empty
     	    // table gives an empty collection, not null.
     	    return myDataSet.Tables[0].Rows;
        }

        //-------------------------------------------------------------------------------------------------------------------------
		public DataRowCollection GetSubfolders(int ParentFolderID)
		{
			// Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("GetFolder", myConnection);
			
			// Mark the Command as a SPROC
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			// Create Parameters
			SqlParameter parameterParentFolderID = new SqlParameter("@ParentID", SqlDbType.Int, 4); 
			// The parent id is sent as given, with no -1 short-circuit like the one in
			// GetFolderById.
			parameterParentFolderID.Value = ParentFolderID;
			myCommand.SelectCommand.Parameters.Add(parameterParentFolderID);
			
			// Create and Fill the DataSet
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			
			// Return the DataSet
			return myDataSet.Tables[0].Rows;
		}

        //-------------------------------------------------------------------------------------------------------------------------
        public DataRow GetFolderById(int folderId)
        {
            // -1 is the no-parent marker Folder uses, so it returns null without a query; the
            // access checks treat that null as a signal to use the default roles.
            if (folderId == -1)
                return null;
			
            // Create Instance of Connection and Command Object
            SqlConnection myConnection = Connections.Portal;
			SqlDataAdapter myCommand = new SqlDataAdapter("proc_DOCS_GetFolderById", myConnection);
			
			// Mark the Command as a SPROC
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;
			
			// Create Parameters
			SqlParameter parameterFolderID = new SqlParameter("@FolderID", SqlDbType.Int, 4); 
			parameterFolderID.Value = folderId;
			myCommand.SelectCommand.Parameters.Add(parameterFolderID);
			
			// Create and Fill the DataSet
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
            myConnection.Close();
			
			// Return the DataRow
			DataTable folderTable = myDataSet.Tables[0];
            // An unknown id gives an empty table and a null return, which the access checks handle
            // the same way as -1.
            if (folderTable.Rows.Count == 0)
                return null;
            else
                return folderTable.Rows[0];
        }

        //-------------------------------------------------------------------------------------------------------------------------
        public DataRow UpDateFolder(DataRow updatedFolder)
        {
            // Create Instance of Connection and Command
            SqlConnection myConnection = Connections.Portal;
            // Runs the update through an adapter's SelectCommand so that Fill captures whatever
            // row the procedure selects back; the method returns its first row, or null if there
            // is none.
            SqlDataAdapter myCommand = new SqlDataAdapter("proc_DOCS_UpDateFolder", myConnection);

            // Mark the Command as a SPROC
            myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

            // Create Parameters
            SqlParameter parameterFolderID = new SqlParameter("@FolderID", SqlDbType.Int, 4);
            // Values are copied straight from the row, DBNull included; the row must carry ItemId,
            // FolderName, Visible, ReadRoles, WriteRoles, AdminRoles and Description columns, or
            // the indexer throws.
            parameterFolderID.Value = updatedFolder["ItemId"];
            myCommand.SelectCommand.Parameters.Add(parameterFolderID);

            SqlParameter parameterFolderName = new SqlParameter("@FolderName", SqlDbType.NVarChar, 50);
            parameterFolderName.Value = updatedFolder["FolderName"];
            myCommand.SelectCommand.Parameters.Add(parameterFolderName);

            SqlParameter parameterIsVisible = new SqlParameter("@Visible", SqlDbType.Bit);
            parameterIsVisible.Value = updatedFolder["Visible"];
            myCommand.SelectCommand.Parameters.Add(parameterIsVisible);

            SqlParameter parameterReadRoles = new SqlParameter("@ReadRoles", SqlDbType.NVarChar, 100);
            parameterReadRoles.Value = updatedFolder["ReadRoles"];
            myCommand.SelectCommand.Parameters.Add(parameterReadRoles);

            SqlParameter parameterWriteRoles = new SqlParameter("@WriteRoles", SqlDbType.NVarChar, 100);
            parameterWriteRoles.Value = updatedFolder["WriteRoles"];
            myCommand.SelectCommand.Parameters.Add(parameterWriteRoles);

            SqlParameter parameterAdminRoles = new SqlParameter("@AdminRoles", SqlDbType.NVarChar, 100);
            parameterAdminRoles.Value = updatedFolder["AdminRoles"];
            myCommand.SelectCommand.Parameters.Add(parameterAdminRoles);

            SqlParameter parameterDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 4000);
            parameterDescription.Value = updatedFolder["Description"];
            myCommand.SelectCommand.Parameters.Add(parameterDescription);

            // Create and Fill the DataSet
            DataSet myDataSet = new DataSet();
            myCommand.Fill(myDataSet);
            myConnection.Close();

            // Return the DataRow
            DataTable folderTable = myDataSet.Tables[0];
            if (folderTable.Rows.Count == 0)
                return null;
            else
                return folderTable.Rows[0];
        }

        //-------------------------------------------------------------------------------------------------------------------------
		public DataRow CreateFolder(string folderName, bool isVisible, string readRoles, string writeRoles, string adminRoles, int parentFolderId, string Description)
		{
            // Create Instance of Connection and Command Object
			SqlConnection myConnection = Connections.Portal;
            // Same adapter pattern as UpDateFolder: the row the procedure selects is returned, or
            // null if none comes back.
            SqlDataAdapter myCommand = new SqlDataAdapter("proc_DOCS_CreateFolder", myConnection);

			// Mark the Command as a SPROC
			myCommand.SelectCommand.CommandType = CommandType.StoredProcedure;

			// Create Parameters
			SqlParameter parameterFolderName = new SqlParameter("@FolderName", SqlDbType.NVarChar, 50); 
            // Name and the three role strings pass through the string converter before binding,
            // while Description at the end is bound exactly as passed.
            parameterFolderName.Value = BusinessToDatabaseTypesConverter.GetStringValue(folderName);
            myCommand.SelectCommand.Parameters.Add(parameterFolderName);

			SqlParameter parameterIsVisible = new SqlParameter("@Visible", SqlDbType.Bit); 
			parameterIsVisible.Value = isVisible;
			myCommand.SelectCommand.Parameters.Add(parameterIsVisible);

            SqlParameter parameterReadRoles = new SqlParameter("@ReadRoles", SqlDbType.NVarChar, 100);
            parameterReadRoles.Value = BusinessToDatabaseTypesConverter.GetStringValue(readRoles);
            myCommand.SelectCommand.Parameters.Add(parameterReadRoles);

            SqlParameter parameterWriteRoles = new SqlParameter("@WriteRoles", SqlDbType.NVarChar, 100);
            parameterWriteRoles.Value = BusinessToDatabaseTypesConverter.GetStringValue(writeRoles);
            myCommand.SelectCommand.Parameters.Add(parameterWriteRoles);

            SqlParameter parameterAdminRoles = new SqlParameter("@AdminRoles", SqlDbType.NVarChar, 100);
            parameterAdminRoles.Value = BusinessToDatabaseTypesConverter.GetStringValue(adminRoles);
            myCommand.SelectCommand.Parameters.Add(parameterAdminRoles);

            SqlParameter parameterParentFolderID = new SqlParameter("@ParentFolderID", SqlDbType.Int, 4);
            // The parent id goes through the integer converter here, whereas GetSubfolders and
            // IsFolderExisting bind it raw.
            parameterParentFolderID.Value = BusinessToDatabaseTypesConverter.GetIntegerValue(parentFolderId);
            myCommand.SelectCommand.Parameters.Add(parameterParentFolderID);

            SqlParameter parameterDescription = new SqlParameter("@Description", SqlDbType.NVarChar, 4000);
            parameterDescription.Value = Description;
            myCommand.SelectCommand.Parameters.Add(parameterDescription);

			// Create and Fill the DataSet
			DataSet myDataSet = new DataSet();
			myCommand.Fill(myDataSet);
			myConnection.Close();

			// Return the DataRow
            DataTable folderTable = myDataSet.Tables[0];
            if (folderTable.Rows.Count == 0)
                return null;
            else
                return folderTable.Rows[0];
			}
        //-------------------------------------------------------------------------------------------------------------------------
        public bool IsFolderExisting(string folderName, int parentFolderId)
        {
            // This form sends -1 as @currentID; the three-argument form passes whatever id the
            // caller gives.
            return IsFolderExisting(folderName, parentFolderId, -1);
        }

        public bool IsFolderExisting(string folderName, int parentFolderId, int currentFolderID)
        {
            SqlConnection myConnection = Connections.Portal;
            SqlCommand myCommand = new SqlCommand("proc_DOCS_IsFolderExisting", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            // Add Parameters to SPROC
            SqlParameter parameterFolderName = new SqlParameter("@FolderName", SqlDbType.NVarChar, 50);
            // The name is converted as in CreateFolder, but the parent id in this method is bound
            // raw.
            parameterFolderName.Value = BusinessToDatabaseTypesConverter.GetStringValue(folderName);
            myCommand.Parameters.Add(parameterFolderName);
            
            SqlParameter parameterParentFolderID = new SqlParameter("@ParentFolderID", SqlDbType.Int, 4);
            parameterParentFolderID.Value = parentFolderId;
            myCommand.Parameters.Add(parameterParentFolderID);

            SqlParameter parameterCurrentID = new SqlParameter("@currentID", SqlDbType.Int, 4);
            parameterCurrentID.Value = currentFolderID;
            myCommand.Parameters.Add(parameterCurrentID);

            myConnection.Open();

            // Any nonzero scalar counts as an existing folder and 0 as none, which is the reverse
            // of CanDeleteFolder, where 0 means yes.
            int moveOn = (int)myCommand.ExecuteScalar();
            myConnection.Close();

            if (moveOn == 0)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Runs the delete procedure straight away; neither CanDeleteFolder overload is called
        /// here, so any such check is left to the caller.
        /// </summary>
        public void DeleteFolder(int folderId)
		{
			SqlConnection myConnection = Connections.Portal;
			SqlCommand myCommand = new SqlCommand("proc_DOCS_DeleteFolder", myConnection);
			myCommand.CommandType = CommandType.StoredProcedure;
			
			// Add Parameters to SPROC
			SqlParameter parameterFolderId = new SqlParameter("@FolderID", SqlDbType.Int, 4);
			parameterFolderId.Value = folderId;
			myCommand.Parameters.Add(parameterFolderId);
						
			myConnection.Open();
			myCommand.ExecuteNonQuery();
			myConnection.Close();
		}

        //-------------------------------------------------------------------

        // get the default folder id for the
        // Documents module
        public int GetDefaultFolderIdForDocuments(int moduleId)
        {
            // create the sql connection
            SqlConnection myConnection = Connections.Portal;

            // create the stored procedure command wrapper
            SqlCommand myCommand = new SqlCommand("sp_GetDefaultFolderIdForDocuments", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            ///////////////////////////////////////
            // Add Parameters to SPROC

            // @ModuleID
            SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
            parameterModuleId.Value = moduleId;
            myCommand.Parameters.Add(parameterModuleId);

            // @FolderID
            SqlParameter parameterFolderId = new SqlParameter("@FolderID", SqlDbType.NVarChar, 256);
            parameterFolderId.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterFolderId);
            ///////////////////////////////////////

            // open the database connection
            myConnection.Open();

            // The finally closes the connection even if the procedure throws. Afterwards a
            // database null becomes -1, the same no-folder marker GetFolderById accepts, and other
            // text goes through Convert.ToInt32, which throws on non-numeric values; for example
            // "12" gives 12.
            try
            {
                // execute the stored procedure
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                // close the connection
                myConnection.Close();
            }

            // return the default folder id as int
            if (parameterFolderId.Value is DBNull)
                return -1;
            else
                return Convert.ToInt32(parameterFolderId.Value);
        }

        //-------------------------------------------------------------------

        // get the name of the
        // current folder id
        public string GetFolderNameById(int folderId)
        {
            // create the sql connection
            SqlConnection myConnection = Connections.Portal;

            // create the stored procedure command wrapper	
            SqlCommand myCommand = new SqlCommand("sp_GetFolderNameById", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            ///////////////////////////////////////
            // Add Parameters to SPROC

            // @FolderID	
            SqlParameter parameterFolderId = new SqlParameter("@FolderID", SqlDbType.Int, 4);
            parameterFolderId.Value = folderId;
            myCommand.Parameters.Add(parameterFolderId);

            // @FolderName
            SqlParameter parameterFolderName = new SqlParameter("@FolderName", SqlDbType.NVarChar, 50);
            parameterFolderName.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterFolderName);
            ///////////////////////////////////////

            // open the database connection
            myConnection.Open();

            // Close happens in finally and the output is read afterwards; a database null becomes
            // an empty string through ToString rather than null.
            try
            {
                // execute the stored procedure
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                // close the connection
                myConnection.Close();
            }

            // return the folder name
            return parameterFolderName.Value.ToString();
        }

        //-------------------------------------------------------------------

        // get the path to the folder
        // with the supplied folderId
        public string GetPathToFolder(int folderId)
        {
            // create the sql connection
            SqlConnection myConnection = Connections.Portal;

            // create the stored procedure command wrapper
            SqlCommand myCommand = new SqlCommand("proc_DOCS_GetPathToFolderById", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            ///////////////////////////////////////
            // Add Parameters to SPROC

            // @FolderID
            SqlParameter parameterFolderId = new SqlParameter("@FolderID", SqlDbType.Int, 4);
            parameterFolderId.Value = folderId;
            myCommand.Parameters.Add(parameterFolderId);

            //@FolderPath
            SqlParameter parameterFolderPath = new SqlParameter("@FolderPath", SqlDbType.NVarChar, 2048);
            parameterFolderPath.Direction = ParameterDirection.Output;
            myCommand.Parameters.Add(parameterFolderPath);
            ///////////////////////////////////////

            // open the database connection
            myConnection.Open();

            // Uses the same try/finally close as the other output-parameter methods; a null path
            // output is returned as an empty string.
            try
            {
                // execute the stored procedure
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                // close the connection
                myConnection.Close();
            }

            // return the folder path
            return parameterFolderPath.Value.ToString();
        }

        //-------------------------------------------------------------------

        // set the default folder id value in
        // the database for the Documents module instance with the
        // supplied moduleId		
        public void SetDocumentsDefaultFolder(int moduleId, int folderId)
        {
            // create the sql connection
            SqlConnection myConnection = Connections.Portal;

            // create the stored procedure command wrapper
            SqlCommand myCommand = new SqlCommand("sp_SetDocumentsDefaultFolder", myConnection);
            myCommand.CommandType = CommandType.StoredProcedure;

            ///////////////////////////////////////
            // Add Parameters to SPROC

            // @ModuleID
            SqlParameter parameterModuleId = new SqlParameter("@ModuleID", SqlDbType.Int, 4);
            parameterModuleId.Value = moduleId;
            myCommand.Parameters.Add(parameterModuleId);

            // @FolderID
            SqlParameter parameterFolderId = new SqlParameter("@FolderID", SqlDbType.NVarChar, 256);
            // The id is sent as text because @FolderID is NVarChar here too;
            // GetDefaultFolderIdForDocuments reads the same kind of value back and turns it into
            // an int.
            parameterFolderId.Value = folderId.ToString();
            myCommand.Parameters.Add(parameterFolderId);
            ///////////////////////////////////////

            // open the database connection
            myConnection.Open();

            // Any exception from the procedure still passes through the finally, so the connection
            // is closed before the exception reaches the caller.
            try
            {
                // execute the stored procedure
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                // close the connection
                myConnection.Close();
            }
        }
    }
}
