  /*
   * Static front end over DatabaseSettingsDataLayer. It handles database backup, restore and
   * deletion, export and import of configuration tables as XML, and copying the "DatabaseSettings"
   * config section into storage. All state is static and shared by every caller: the two event
   * delegates, the cached settings table and the ToFile/FromFile paths. ExportConfig reads ToFile
   * and ImportConfig reads FromFile, so callers set the path first. These two methods report
   * success or failure only through OnActionFinish and OnActionError; they never throw.
   */
  using System;
 using System.IO;
 using System.Data;
 using System.Configuration;
 using System.Collections;
 using System.Collections.Specialized;
 using System.Xml;
 using System.Reflection;

 using Talteria.CRM.Core.Logging;
 using Talteria.CRM.Core.DataLayer;
 using Talteria.CRM.Core.Entities;

namespace Talteria.CRM.Core.Services
{
	/// <summary>
	/// Summary description for DatabaseSettingsServices.
	/// </summary>
	public class DatabaseSettingsServices
	{
       /// <summary>
       /// The accessors below lock on the type, so adding and removing handlers from different
       /// threads do not overwrite each other.
       /// </summary>
       private static ActionFinish           onActionFinish; 
       public static event ActionFinish      OnActionFinish
       {
           add{lock(typeof(DatabaseSettingsServices)){onActionFinish += value;}}
           remove{lock(typeof(DatabaseSettingsServices)){onActionFinish -= value;}}
       }
       
       private static ActionError            onActionError; 
       public static event ActionError       OnActionError
       {
           add{lock(typeof(DatabaseSettingsServices)){onActionError += value;}}
           remove{lock(typeof(DatabaseSettingsServices)){onActionError -= value;}}
       }

       /// <summary>
       /// Backup Path
       /// </summary>
       public static string BackupPath
       {   
           // The backup folder sits next to the executing assembly's file. It is created on any
           // access that finds it missing.
           get
           {               
               Assembly a = Assembly.GetExecutingAssembly();
               
               string path = Path.Combine(Path.GetDirectoryName(a.Location), "BackupDatabase");
               
               if(!Directory.Exists(path)) 
                   Directory.CreateDirectory(path);
               
               return path;
           }
       }
       
       /// <summary>
       /// Generate backup file name
       /// </summary>
       public static string BackupFileName
       {   
           get
           {
               // Built from the local time with unpadded numbers; a day of 5 in month 3 gives
               // "CRMDB_5_3_…". Two backups within the same second get the same name.
               return "CRMDB_" + System.DateTime.Now.Day + 
                             "_" + System.DateTime.Now.Month + 
                             "_" + System.DateTime.Now.Year + 
                             "_" + System.DateTime.Now.Hour + 
                             "_" + System.DateTime.Now.Minute +
                             "_" + System.DateTime.Now.Second +  ".bck";
           }
       }
       
       /// <summary>
       /// Stays null until the first read of DatabaseSettings, which fills it from configuration.
       /// Later reads return the cached table without reading configuration again.
       /// </summary>
       private static Hashtable _DatabaseSettings = null;
       public static Hashtable DatabaseSettings
       {
           get
           {               
               if(_DatabaseSettings != null) 
                   return _DatabaseSettings;
               
               _DatabaseSettings = new Hashtable();
               
               // The cast assumes the section is handled as a NameValueCollection. A missing
               // section returns null, leaving an empty table that is still cached.
               NameValueCollection settingsSection = (NameValueCollection)ConfigurationSettings.GetConfig("DatabaseSettings");
               
               if(settingsSection != null)
               {
                   foreach(string key in settingsSection.AllKeys)
                   {
                       // For a key listed more than once, the indexer returns its values joined
                       // with commas.
                       string keyValue = settingsSection[key].ToString();

                       _DatabaseSettings.Add(key, keyValue);
                   }
               }
               return _DatabaseSettings;
           }
       }
       
       /// <summary>
       /// These public fields back the properties below, so assigning either one changes the path
       /// used by the next export or import.
       /// </summary>
       public static string _ToFile;
       public static string ToFile
       {
           get{return _ToFile;}
           set{ _ToFile = value;}
       }
       public static string _FromFile;
       public static string FromFile
       {
           get{return _FromFile;}
           set{_FromFile = value;}
       }
       
       public static void DeleteDatabase()
       {
           DatabaseSettingsDataLayer.DeleteDatabase();
       }
       
       public static Talteria.CRM.Core.Entities.Backup[] GetBackups()
       {    
           return DatabaseSettingsDataLayer.GetBackups();
       }
        
       /// <summary>
       /// Backups database
       /// </summary>
       /// <returns></returns>
       public static string  BackupDatabase()
       {
           // The first attempt writes into BackupPath. If that throws, for example because the
           // folder cannot be created, it retries with the bare file name. An exception from the
           // retry or from verification reaches the caller.
           string path;
            try
            {
                 path = Path.Combine(BackupPath, BackupFileName);

                 DatabaseSettingsDataLayer.BackupDatabase(path);
            }
           catch
            {
                 // BackupFileName is evaluated again, so the retry name can differ from the first
                 // attempt by a second or more.
                 path = BackupFileName;
           
                 DatabaseSettingsDataLayer.BackupDatabase(path);
            }
            
            // Verifies the path that actually produced the backup, whichever branch succeeded.
            DatabaseSettingsDataLayer.VerifyBackup(path);
            return path;
       }
       
       public static void RestoreDatabase(string fromFile)
       {
           DatabaseSettingsDataLayer.RestoreDatabase(fromFile);
       }
       
       /// <summary>
       /// Exports config data to XML file
       /// </summary>
       public static void ExportConfig()
       {
           string fn = string.Empty;
           try
           {
               fn = ToFile;

               // Each row's "Table" column names one configuration table to export.
               DataRowCollection   drTables = DatabaseSettingsDataLayer.GetConfigTables();

               XmlDocument doc = new XmlDocument();
               // The root element CRMConfiguration receives one Table element per exported table.
               doc.AppendChild(doc.CreateNode(XmlNodeType.Element, "CRMConfiguration", string.Empty));
               
               foreach(DataRow dr in drTables)
               {
                    string tableName = dr["Table"].ToString();
                    
                    XmlNode  tableNode = doc.CreateNode(XmlNodeType.Element, "Table", string.Empty);
                    XmlAttribute a = doc.CreateAttribute("Name");
                    a.Value = tableName;
                    tableNode.Attributes.Append(a);
                    
                    doc.DocumentElement.AppendChild(tableNode);
                   
                    string xml = string.Empty;
                   
                    DataRowCollection   drTableItems =  DatabaseSettingsDataLayer.GetConfigTableItems(tableName);

                    // The first column of each item row holds an XML fragment, and the fragments
                    // are joined in row order.
                    foreach(DataRow drItems in drTableItems) 
                        xml = xml + drItems[0];
                    
                    // Assigning InnerXml parses the joined text. A fragment that is not
                    // well-formed throws and ends the export through the error event.
                    tableNode.InnerXml = xml;
               }
               TextWriter tw = null;
               try
               {
                   // Passing false overwrites any existing file rather than appending, and the
                   // text is written as UTF-8.
                   tw = new StreamWriter(fn, false, System.Text.Encoding.GetEncoding("UTF-8"));
                   tw.Write(doc.OuterXml);
               }
               finally
               {
                   // Closing in finally releases the file even when Write throws. The exception
                   // still propagates to the outer catch.
                   if(tw != null) tw.Close();
               }
               
               //invoke event - aftet export
               if(onActionFinish != null) onActionFinish(ETypeOfAction.Export, fn);
           }
           catch(Exception e)
           {
               //invoke event - error in export
               if(onActionError != null) onActionError(ETypeOfAction.Export, e);
           }
       }
       /// <summary>
       /// Imports Config data
       /// </summary>
       public static void ImportConfig()
       {
           string fn = string.Empty;
           
           try
           {
               fn = FromFile;
               
               XmlDocument doc = new XmlDocument();
               // With no resolver, Load does not fetch external resources such as DTDs or entities
               // named in the file.
               doc.XmlResolver = null;
               doc.Load(fn);
               
               // The whole parsed document goes to the data layer, which applies it to the
               // database.
               DatabaseSettingsDataLayer.ImportConfig(doc);
               //invoke event - aftet import
               if(onActionFinish != null) onActionFinish(ETypeOfAction.Import, fn);
           }
           catch(Exception e)
           {
               //invoke event - error in import
               if(onActionError != null) onActionError(ETypeOfAction.Import, e);
           }
       }
       
       public static void AddKey(string key, string keyValue)
       {
          DatabaseSettingsDataLayer.AddKey(key, keyValue);
       }
       
       /// <summary>
       /// Reads DatabaseSettings, so the first call also loads the config section. Each entry is
       /// then stored through AddKey; an empty section stores nothing.
       /// </summary>
       public static void UpdateDatabaseSettings()
       {
           foreach(object key in DatabaseSettings.Keys)
           {                
                string keyValue = DatabaseSettings[key].ToString();
                
                AddKey(key.ToString(), keyValue);
           }
       }
       
	   /// <summary>
	   /// Tells event handlers whether an export or an import raised them.
	   /// </summary>
	   public enum ETypeOfAction
       {
		   Export,
		   Import
       }
       
       #region event definitions
       /// <summary>
       /// Event definitions - Import and Export config
       /// </summary>
       public delegate void ActionFinish(ETypeOfAction type, string file);
       /// <summary>
       /// Carries the exception caught during the export or import, since those methods do not
       /// rethrow.
       /// </summary>
       public delegate void ActionError(ETypeOfAction type, Exception e);
       #endregion
       
       
	}
}
