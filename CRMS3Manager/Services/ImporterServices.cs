/*
 * Holds the state of an import wizard in static fields and runs imports of external data into CRM
 * tables through ImporterDataLayer. Setters record the datasource type, import type, connection
 * string, file and table. The mapped-field configuration and the destination columns are loaded
 * lazily from config sections and from the data layer, and then cached. ImportData picks one of
 * four import routines by ImportType; each runs data-layer steps in a fixed order and reports
 * progress or errors through MakeEvent. Because the state is static, every instance and caller
 * shares it, and the caches are only rebuilt after CleareMappedFields or CleareDestination.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using ASPNetPortal;
using ASPNetPortal.Components.Campaigns;
using ASPNetPortal.Components.Campaigns.Entities;
using ASPNetPortal.Components.Campaigns.Services;
using Dorledex.MoneyS3.Entities;
using CRMS3Manager.DataLayer;
using CRMS3Manager.Services;
using CRMS3Manager.Entities;
using TALTERIA.CRM.CRMManager;


namespace CRMS3Manager.Services {
    /// <summary>
    /// The only per-instance state is the data-layer object the import routines use. Every other
    /// member is static, so two wizards running in the same process see and overwrite each other's
    /// settings.
    /// </summary>
    public class ImporterServices {

        #region Members
        /// <summary>
        /// Set by the constructor and used only by the instance import routines; the static members
        /// call ImporterDataLayer's static methods directly instead.
        /// </summary>
        public CRMS3Manager.DataLayer.ImporterDataLayer MyImporterDataLayer = null;

        private static string _CampaignName = null;
        private static int _IdCampaignCC = -1;
        /// <summary>
        /// Both types start as Unknow, so MappedFieldsConfig stays null and ImportedTable is empty
        /// until a caller sets them.
        /// </summary>
        private static DatasourceTypes _DatasourceType = DatasourceTypes.Unknow;
        private static ImportTypes _ImportType = ImportTypes.Unknow;
        /// <summary>
        /// Cache behind MappedFieldsConfig; once filled it is kept even if DatasourceType or
        /// ImportType change later.
        /// </summary>
        private static Hashtable _MappedFieldsConfig = null;

        private static string _ImportConnectionString = string.Empty;
        private static string _FilePath = string.Empty;   
        private static string _TableName = string.Empty;
                
        /// <summary>
        /// Caches behind DestinationColumns and DestinationColumnsDataTable, both reset together by
        /// CleareDestination.
        /// </summary>
        private static Hashtable _DestinationColumns = null;
        private static DataTable _DestinationColumnsDataTable = null;
        #endregion
        #region Enums
        /// <summary>
        /// MappedFieldsConfig has config sections only for MsOutook, Albertina and CallCentrum, so
        /// Custom and Unknow leave the mapped-field configuration null.
        /// </summary>
        public enum DatasourceTypes {
            Unknow = -1,
            Custom = 0,
            MsOutook = 1,
            Albertina = 2,
            CallCentrum = 3
        }
        public enum ImportTypes {
            Unknow = -1,
            ContactImport = 0,
            CampaignImport = 1,
            CallCentrumCapaignImport = 2,
            ProductImport = 3
        }
        #endregion Enums

        #region Constructors
        public ImporterServices() {
            MyImporterDataLayer = new CRMS3Manager.DataLayer.ImporterDataLayer();
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Read from app settings on every access, not cached.
        /// </summary>
        public static string OutlookSchemaIni {
            get {
                return Functions.GetStringFromAppSettings("OutlookSchemaIni");
            }
        }               
        public static string CampaignName {
            get { return _CampaignName; }
            set { _CampaignName = value; }
        }
        
        public static int IdCampaignCC {
            get { return _IdCampaignCC; }
            set { _IdCampaignCC = value; }
        }

        public static DatasourceTypes DatasourceType {
            get { return _DatasourceType; }
            set { _DatasourceType = value; }
        }

        public static ImportTypes ImportType {
            get { return _ImportType; }
            set { _ImportType = value; }
        }

        /// <summary>
        /// Selects the config section from the datasource type and then the import type. Outlook
        /// and Albertina have sections only for contact and campaign imports, while CallCentrum
        /// uses one section whatever the import type. When no section applies, null is returned and
        /// the lookup is tried again on the next read. A filled cache is returned as is, so after
        /// changing types, CleareMappedFields must run first or the old mapping is served.
        /// </summary>
        public static Hashtable MappedFieldsConfig {
            get {
                if (_MappedFieldsConfig != null)
                {
                    return _MappedFieldsConfig;
                }
                else
                {
                    if (DatasourceType == DatasourceTypes.MsOutook)
                    {                        
                        if (ImportType == ImportTypes.ContactImport)
                            _MappedFieldsConfig = GetMappedFields("OutlookContactsMappedFields");
                        else if (ImportType == ImportTypes.CampaignImport)
                            _MappedFieldsConfig = GetMappedFields("OutlookCampaignMappedFields");
                    }
                    else if (DatasourceType == DatasourceTypes.Albertina)
                    {
                        if (ImportType == ImportTypes.ContactImport)
                            _MappedFieldsConfig = GetMappedFields("AlbertinaContactsMappedFields");
                        else if (ImportType == ImportTypes.CampaignImport)
                            _MappedFieldsConfig = GetMappedFields("AlbertinaCampaignMappedFields");
                    }
                    else if (DatasourceType == DatasourceTypes.CallCentrum)
                        _MappedFieldsConfig = GetMappedFields("CallCentrumCampaignMappedFields");
                    
                    return _MappedFieldsConfig;
                }
            }
        }

        public static string ImportConnectionString {
            get { return _ImportConnectionString; }
            set { _ImportConnectionString = value; }
        }

        public static string FilePath {
            get { return _FilePath; }
            set { _FilePath = value; }
        }

        public static string TableName {
            get { return _TableName; }
            set { _TableName = value; }
        }

        #region ConnectionString
        public static string ConnectionString {
            get {
                return Functions.GetStringFromAppSettings("ConnectionString");
            }
        }
        #endregion ConnectionString

        #region ImportedTable
        /// <summary>
        /// Maps the import type to a fixed destination table name; Unknow yields an empty string.
        /// </summary>
        public static string ImportedTable {
            get {
                string importedTable = string.Empty;
                if (ImportType == ImportTypes.ContactImport)
                    importedTable = ImportedContactTable;
                else if (ImportType == ImportTypes.CampaignImport)
                    importedTable = ImportedCampaignTable;
                else if (ImportType == ImportTypes.CallCentrumCapaignImport)
                    importedTable = ImportedCallCentrumCampaignTable;
                else if (ImportType == ImportTypes.ProductImport)
                    importedTable = ImportedProductTable;
                return importedTable;
            }
        }

        private static string ImportedContactTable {
            get { return "ImportedContact"; }
        }

        private static string ImportedCampaignTable {
            get { return "CAM_Contact"; }
        }

        private static string ImportedCallCentrumCampaignTable {
            get { return "CC_ImportedContacts"; }
        }

        private static string ImportedProductTable {
            get { return "PL_ProductImport"; }
        }
        #endregion ImportedTable
        #region Required Columns
        /// <summary>
        /// A new array is built on every read. Any type other than the first three, including
        /// Unknow, falls into the product branch and requires only ProductName.
        /// </summary>
        public static string[] RequiredColumns {
            get {
                if (ImportType == ImportTypes.ContactImport)
                    return new string[] { "FirmName", "LastName" };
                else if (ImportType == ImportTypes.CampaignImport)
                    return new string[] { "Name", "LastName" };
                else if (ImportType == ImportTypes.CallCentrumCapaignImport)
                return new string[] { "PhoneNumber", "LastName" }; 
                else
                    return new string[] { "ProductName" };
            }
        }
        #endregion Required Columns
        #region Destination Columns
        /// <summary>
        /// Builds a column-name to display-label map from DestinationColumnsDataTable. An empty
        /// description falls back to the name, so a row with Name "Phone" and an empty Description
        /// becomes "Phone" → "Phone". For duplicate names, the first row wins.
        /// </summary>
        public static Hashtable DestinationColumns {
            get {
                if (_DestinationColumns != null) {
                    return _DestinationColumns;
                } else {
                    _DestinationColumns = new Hashtable();
                    DataTable dataTable = DestinationColumnsDataTable;
                    string name, description;
                    foreach (DataRow row in dataTable.Rows) {
                        name = row["Name"].ToString();
                        description = row["Description"].ToString();
                        description = description != null && description != string.Empty ? description : name;
                        if (!_DestinationColumns.Contains(name))
                            _DestinationColumns.Add(name, description);
                    }
                    return _DestinationColumns;
                }
            }
        }

        /// <summary>
        /// Loads the CRM column list once. For contact and campaign imports, rows without a
        /// description are removed. Every other description is replaced by its translation under
        /// the key prefix "FormSettings.FormImportStep4.Column.", and a missing translation throws
        /// with the untranslated name. Other import types keep the raw descriptions.
        /// </summary>
        public static DataTable DestinationColumnsDataTable {
            get {
                if (_DestinationColumnsDataTable != null) {
                    return _DestinationColumnsDataTable;
                } else {
                    _DestinationColumnsDataTable = ImporterDataLayer.GetCRMColumns();
                    // if is campaign or new contact is imported its needed to translate its fields
                    if (ImportType == ImportTypes.CampaignImport || ImportType == ImportTypes.ContactImport) {
                        string strRef;
                        foreach (DataRow dataRow in _DestinationColumnsDataTable.Rows) {
                            if (dataRow["Description"] == System.DBNull.Value || dataRow["Description"] == null || dataRow["Description"].ToString().Length == 0) {
                                // Delete only marks the row; the AcceptChanges call below is what
                                // drops deleted rows from the table.
                                dataRow.Delete();
                            } else {
                                strRef = Language.GetTranslationS("FormSettings.FormImportStep4.Column." + (string)dataRow["Description"]);
                                if (strRef == null)
                                    throw new NullReferenceException(string.Format("Not translated column : {0}", (string)dataRow["Description"]));
                                dataRow["Description"] = strRef;
                            }
                        }
                    }
                    // Commits the deletions and the translated values, so later readers see only
                    // the kept rows, all in an unchanged state.
                    _DestinationColumnsDataTable.AcceptChanges();
                    return _DestinationColumnsDataTable;
                }
            }
        }
        #endregion Destination Columns
        #region MappedFields
        /// <summary>
        /// User-chosen mapping from destination column name to MappedField. The getter creates an
        /// empty table on first read, so it never returns null.
        /// </summary>
        public static Hashtable MappedFields {
            get {
                if (_MappedFields == null)
                    _MappedFields = new Hashtable();
                return _MappedFields;
            }
            set { _MappedFields = value; }
        }
        private static Hashtable _MappedFields = null;

        /// <summary>
        /// Clears both the configured defaults and the user mapping, so the next read of
        /// MappedFieldsConfig reloads the section for the current types.
        /// </summary>
        public static void CleareMappedFields() {
            _MappedFieldsConfig = null;
            _MappedFields = null; 
        }

        /// <summary>
        /// Forces the next read to query the CRM columns again and redo the translation.
        /// </summary>
        public static void CleareDestination() {
            _DestinationColumns = null;
            _DestinationColumnsDataTable = null;
        }

        /// <summary>
        /// Each config value is read as a one-letter kind, one further character that is skipped
        /// whatever it is, and then a payload. Kind c (any case) maps to a source column and kind t
        /// to fixed text. For example, "c:LastName" gives column LastName and "T:none" gives text
        /// "none". Values of two characters or fewer, empty keys and other kinds are ignored, and
        /// for duplicate keys the first entry is kept.
        /// </summary>
        private static Hashtable GetMappedFields(string sectionName) {
            Hashtable mappedFields = new Hashtable();
            NameValueCollection mappedFieldsConfig = (NameValueCollection)ConfigurationSettings.GetConfig(sectionName);
            string value;
            MappedField field;

            foreach (string key in mappedFieldsConfig.AllKeys) {
                value = mappedFieldsConfig[key].ToString();
                if (key.Length > 0 && value.Length > 2 && !mappedFields.ContainsKey(key)) {
                    field = null;
                    if (value.Substring(0, 1).ToLower() == "c") {
                        string columnName = value.Substring(2);
                        field = new MappedField(false, columnName, string.Empty);
                    }
                    else if (value.Substring(0, 1).ToLower() == "t") {
                        string text = value.Substring(2);
                        field = new MappedField(true, string.Empty, text);
                    }
                    if (field != null)
                        mappedFields.Add(key, field);
                }
            }
            return mappedFields;
        }
        #endregion MappedFields
        #endregion Properties

        /// <summary>
        /// Only column mappings count; a text mapping whose text equals columnName does not make
        /// the column mapped.
        /// </summary>
        public static bool IsColumnMapped(string columnName) {
            MappedField field;
            foreach (object key in MappedFields.Keys) {
                field = MappedFields[key] as MappedField;
                if (!field.IsText && field.ColumnName == columnName) {
                    return true;
                }
            }
            return false;
        }

        /// <summary> Remove mapped filed which are not presente in import table file </summary>
        public static bool CheckMappedFields() {
            // Returns true when nothing was removed and false when at least one mapping was
            // dropped. A key is dropped if it is not a destination column, or if it maps to a
            // source column the import table lacks; text mappings with a valid key are kept.
            // Example: with LastName→column "Surname" and source columns {"Name"}, LastName is
            // removed and false is returned. This reads the import source and may trigger the
            // DestinationColumns load.
            bool containsInvalidFields = true;
            ArrayList keysToRemove = new ArrayList();
            ArrayList importFields = GetImportFields();            
            MappedField mappedField;
            foreach (string key in MappedFields.Keys) {
                if (!DestinationColumns.ContainsKey(key)) {
                    // Keys are collected first and removed after the loop, because removing from a
                    // Hashtable while enumerating its keys throws.
                    keysToRemove.Add(key);
                } else {
                    mappedField = MappedFields[key] as MappedField;
                    if (!mappedField.IsText && !importFields.Contains(mappedField.ColumnName)) {
                        keysToRemove.Add(key);
                    }
                }
            }
            if (keysToRemove.Count > 0) {
                containsInvalidFields = false;
                foreach (object key in keysToRemove) {
                    MappedFields.Remove(key);
                }
            }
            return containsInvalidFields;
        }
        /// <summary> Get columns from import table source </summary>
        public static ArrayList GetImportFields() {
            // Returns the source column names in the order of the DataTable's columns.
            DataTable table = ImporterDataLayer.GetImportFields();
            ArrayList fields = new ArrayList();
            foreach (DataColumn dataCulumn in table.Columns) {
                fields.Add(dataCulumn.ColumnName);
            }
            return fields;
        }
        /// <summary> Test of connenction string to file </summary>
        public static void TestImportConnection()
        {
            ImporterDataLayer.TestImportConnection();
        }

        /// <summary>
        /// Does nothing for Unknow. Each routine catches its own exceptions and reports them as
        /// events, so failures inside an import do not reach the caller.
        /// </summary>
        public void ImportData() {
            if (ImportType == ImportTypes.ContactImport)
                ImportContacts();
            else if (ImportType == ImportTypes.CampaignImport)
                ImportCampaign();
            else if (ImportType == ImportTypes.CallCentrumCapaignImport)
                ImportCallCentrumCampaign();
            else if (ImportType == ImportTypes.ProductImport)
                ImportProduct();
        }

        #region ImportContacts
        /// <summary>
        /// The temp table is cleared before staging so rows from an earlier run are not imported
        /// again; staged rows are moved into the CRM and the cache is cleared afterwards. The
        /// finish event is raised only when every step succeeded. Any exception skips the remaining
        /// steps and raises ImportContactFailure instead.
        /// </summary>
        private void ImportContacts() {
            try {
                MyImporterDataLayer.ClearTempTable();
                MyImporterDataLayer.ImportToTempTable();
                MyImporterDataLayer.ImportToCRM();

                MyImporterDataLayer.ClearCRMCache();
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.Import, ProcessInfo.InfoTypes.Info, Language.GetTranslationS("ImporterService.Finish")));
            } catch (Exception ex) {
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.Import, ProcessInfo.InfoTypes.Error, ex, Language.GetTranslationS("ImporterService.ImportContactFailure")));
            }
        }
        #endregion ImportContacts

        #region ImportCampaign
        /// <summary>
        /// Creates a campaign named CampaignName for the logged-in user, then imports the contacts
        /// into the campaign table under its key. A creation error is reported but does not stop
        /// the method. If the Campaign constructor threw, campaign is still null, so reading
        /// PrimaryKey throws and the outer catch reports CampaignImportError as well. Unlike the
        /// other routines, no temp-table staging is done here.
        /// </summary>
        private void ImportCampaign() {
            try {
                Campaign campaign = null;
                try {
                    MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.Import, ProcessInfo.InfoTypes.Progress, Language.GetTranslationS("ImporterService.CampaignIsBeingCreated")));
                    campaign = new Campaign(CampaignName, FormsServices.UserLogin);
                    // The returned object replaces the local one, so the key passed to
                    // ImportToCampaignTable comes from the created campaign.
                    campaign = CampaignServices.CreateCampaign(campaign);
                    MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.Import, ProcessInfo.InfoTypes.Progress, Language.GetTranslationS("ImporterService.CampaignCreated")));
                } catch (Exception ex) {
                    MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.Import, ProcessInfo.InfoTypes.Error, ex, Language.GetTranslationS("ImporterService.CampaignCreatedError")));
                }
                MyImporterDataLayer.ImportToCampaignTable(campaign.PrimaryKey);
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.Import, ProcessInfo.InfoTypes.Info, Language.GetTranslationS("ImporterService.CampaignImportFinished")));
            } catch (Exception ex) {
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.Import, ProcessInfo.InfoTypes.Error, ex, Language.GetTranslationS("ImporterService.CampaignImportError")));
            }
        }
        #endregion ImportCampaign
        #region ImportCallCentrumCampaign
        /// <summary>
        /// Uses the same clear, stage and transfer order as the contact import, but reports under
        /// the ImportCallCenterCampaign entity type and moves rows into the call-centre table.
        /// </summary>
        private void ImportCallCentrumCampaign() {
            try {
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.ImportCallCenterCampaign, ProcessInfo.InfoTypes.Progress, Language.GetTranslationS("ImporterService.ImportCallCenterCampaignStart")));
                MyImporterDataLayer.ClearTempTable();
                MyImporterDataLayer.ImportToTempTable();
                MyImporterDataLayer.ImportToCallCentrumCampaignTable();
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.ImportCallCenterCampaign, ProcessInfo.InfoTypes.Info, Language.GetTranslationS("ImporterService.ImportCallCenterCampaignFinished")));
            } catch (Exception ex) {
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.ImportCallCenterCampaign, ProcessInfo.InfoTypes.Error, ex, Language.GetTranslationS("ImporterService.ImportCallCenterCampaignError")));
            }
        }
        #endregion ImportCallCentrumCampaign
        #region ImportProduct
        /// <summary>
        /// Same staging order as the other temp-table imports, ending in the product table, with
        /// events under the ImportProduct entity type.
        /// </summary>
        private void ImportProduct() {
            try {
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.ImportProduct, ProcessInfo.InfoTypes.Progress, Language.GetTranslationS("ImporterService.ImportProductStart")));
                MyImporterDataLayer.ClearTempTable();
                MyImporterDataLayer.ImportToTempTable();
                MyImporterDataLayer.ImportToProductTable();
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.ImportProduct, ProcessInfo.InfoTypes.Info, Language.GetTranslationS("ImporterService.ImportProductFinish")));
            } catch (Exception ex) {
                MyImporterDataLayer.MakeEvent(new ProcessInfo(ProcessInfo.EntityTypes.ImportProduct, ProcessInfo.InfoTypes.Error, ex, Language.GetTranslationS("ImporterService.ImportProductFailure")));
            }
        }
        #endregion ImportProduct

        public static int GetNumberOfImportFields() {
            // Delegates to the data layer, which works from the static connection settings held
            // here.
            return ImporterDataLayer.GetNumberOfImportFields();
        }

        /// <summary>
        /// Resets only the connection string, table name and user mapping. FilePath, the types, the
        /// campaign settings and both caches keep their values; CleareMappedFields and
        /// CleareDestination clear the caches.
        /// </summary>
        public static void InitializeProperties() {
            ImportConnectionString = string.Empty;
            TableName = string.Empty;
            MappedFields = new Hashtable();
         }

        /// <summary> Get sample of import data </summary>
        public static DataSet GetDemoImportData() {
            // Delegates to the data layer, which reads the sample from the source described by the
            // static connection settings.
            return ImporterDataLayer.GetDemoImportData();
        }
    }
}
