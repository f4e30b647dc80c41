using System;

using ASPNetPortal;

namespace ASPNetPortal.Components {
    	/// <summary>
	/// Provides the database access (CRUD) for the modulesettings table.
	/// </summary>
	public class ModuleSettingsDB {

		public ModuleSettingsDB() {
		}

		/// <summary>
		/// Checks if the modulesettings for the specified module exist or not.
		/// </summary>
		/// <param name="moduleId">The integer module identifier.</param>
		/// <param name="settingsKey">The settings key name.</param>
		/// <returns>True if the module settings for the module exists, false otherwise.</returns>
		public bool CheckModuleSettingsExists(int moduleId, string settingsKey) {
			// The connection comes from Connections.Portal, not a new instance built here; it is
			// opened and closed within this call.
			System.Data.SqlClient.SqlConnection myConnection = Connections.Portal;
			System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand("proc_PORTAL_CheckModuleSettingsExists", myConnection);
			
			myCommand.CommandType = System.Data.CommandType.StoredProcedure;
			
			System.Data.SqlClient.SqlParameter parameterModuleId = new System.Data.SqlClient.SqlParameter("@ModuleID", System.Data.SqlDbType.Int);
			parameterModuleId.Value = moduleId;
			myCommand.Parameters.Add(parameterModuleId);
			
			System.Data.SqlClient.SqlParameter parameterSettingsKey = new System.Data.SqlClient.SqlParameter("@SettingName", System.Data.SqlDbType.NVarChar, 50);
			parameterSettingsKey.Value = settingsKey;
			myCommand.Parameters.Add(parameterSettingsKey);
			
			// The procedure reports the setting's value through this output; only whether it is
			// null is used.
			System.Data.SqlClient.SqlParameter parameterSettingsValue = new System.Data.SqlClient.SqlParameter("@SettingValue", System.Data.SqlDbType.NVarChar, 256);
			parameterSettingsValue.Direction = System.Data.ParameterDirection.Output;
			myCommand.Parameters.Add(parameterSettingsValue);
			
			myConnection.Open();
			try {
				myCommand.ExecuteNonQuery();
			} finally {
				myConnection.Close();
			}
			
			// Any non-null value, including an empty string, counts as existing.
			if (parameterSettingsValue.Value is System.DBNull)
				return(false);
			else
				return(true);
		}
		
		
	} // end ModuleSettingsDB
}
