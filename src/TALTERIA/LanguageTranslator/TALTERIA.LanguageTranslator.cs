/*
 * Looks up translated strings by string id and language id, kept in a two-level table of
 * per-language tables whose keys are trimmed and lower-cased. LanguageTraslator fills that table
 * from key=value text files or from a SQL query, and it answers lookups with marker strings when a
 * language or string is missing. GlobalTranslator keeps one such translator per configuration id
 * and builds it on first use from registry subkeys. Each subkey describes a database or directory
 * source with its own duplicate rule, and the sources load in subkey order. Failures in the global
 * lookup are written to the Application event log and rethrown wrapped.
 */
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Globalization;
using Microsoft.Win32;

namespace TALTERIA.LanguageTranslator
{
    /// <summary>
    /// This class presents translation methods for language specific strings.
    /// </summary>
    public sealed class GlobalTranslator
    {
        private GlobalTranslator() {}

        /// <summary>
        /// Drops every cached translator, so the next GetString for any configuration id rebuilds
        /// it from the registry.
        /// </summary>
        public static void Initialize()
        {
            lock(s_Translators.SyncRoot)
                s_Translators.Clear();
        }

        /// <summary>
        /// Base for one registry-configured source. The constructor reads the Mode value, and a
        /// missing, non-string or unrecognized value leaves m_Mode at the enum's default, its first
        /// member ThrowException.
        /// </summary>
        public abstract class TranslationsSource
        {
            protected LanguageTraslator.StringDuplicityMode m_Mode;

            public TranslationsSource(RegistryKey configurationKey)
            {                
                switch(configurationKey.GetValue("Mode") as String)
                {
                    case "OverwriteExisting": m_Mode = LanguageTraslator.StringDuplicityMode.OverwriteExisting; break;
                    case "ProtectExisting": m_Mode = LanguageTraslator.StringDuplicityMode.ProtectExisting; break;
                    case "ThrowException": m_Mode = LanguageTraslator.StringDuplicityMode.ThrowException; break;
                }
            }

            public abstract void LoadTranslations(LanguageTraslator translator);
        }

        /// <summary>
        /// Source whose subkey supplies a connection string and a query; loading passes them to
        /// LoadTranslationsFromDatabase with this source's mode.
        /// </summary>
        public class TranslationsDatabaseSource : TranslationsSource
        {
            protected string m_ConnectionString;
            protected string m_SelectCommand;
            public TranslationsDatabaseSource(RegistryKey configurationKey) : base(configurationKey)
            {
                m_ConnectionString = configurationKey.GetValue("ConnectionString") as String;
                m_SelectCommand = configurationKey.GetValue("SelectCommand") as String;
            }

            public override void LoadTranslations(LanguageTraslator translator)
            {
                translator.LoadTranslationsFromDatabase(m_ConnectionString, m_SelectCommand, m_Mode);
            }
        }

        /// <summary>
        /// Source whose subkey supplies a directory and a file mask; loading passes them to
        /// LoadTranslationsFromDirectory with this source's mode.
        /// </summary>
        public class TranslationsDirectorySource : TranslationsSource
        {
            protected string m_DirectoryPath;
            protected string m_FilesMask;
            public TranslationsDirectorySource(RegistryKey configurationKey) : base(configurationKey)
            {
                m_DirectoryPath = configurationKey.GetValue("DirectoryPath") as String;
                m_FilesMask = configurationKey.GetValue("FilesMask") as String;
            }

            public override void LoadTranslations(LanguageTraslator translator)
            {
                translator.LoadTranslationsFromDirectory(m_DirectoryPath, m_FilesMask, m_Mode);
            }
        }

        /// <summary>
        /// Maps a configuration id to its built LanguageTraslator; entries are written under
        /// SyncRoot in InitializeTranslator and cleared by Initialize.
        /// </summary>
        private static Hashtable s_Translators = new Hashtable();

        /// <summary>
        /// Builds a translator for one configuration id. Each subkey whose Type value is Database
        /// or Directory becomes a source, and other types are ignored. Sources load in the order
        /// GetSubKeyNames returns them, so with ProtectExisting an earlier source wins and with
        /// OverwriteExisting a later one does. A missing configuration key yields an empty
        /// translator that is still cached.
        /// </summary>
        private static LanguageTraslator InitializeTranslator(string configurationId)
        {
            lock (s_Translators.SyncRoot)
            {
                // Asserts read access to the configured registry path so callers further up the
                // stack need not hold that permission themselves.
                System.Security.Permissions.RegistryPermission keyPermission = new System.Security.Permissions.RegistryPermission(System.Security.Permissions.RegistryPermissionAccess.Read, @"HKEY_LOCAL_MACHINE\" + RegistryPath);
                keyPermission.Assert();

                ArrayList sources = new ArrayList();

                RegistryKey configurationKey = Registry.LocalMachine.OpenSubKey(RegistryPath + @"\" + configurationId);
                if (configurationKey != null)
                {
                    foreach (String sourceKeyName in configurationKey.GetSubKeyNames())
                    {
                        RegistryKey sourceKey = configurationKey.OpenSubKey(sourceKeyName);
                        switch (sourceKey.GetValue("Type") as String)
                        {
                            case "Database": sources.Add(new TranslationsDatabaseSource(sourceKey)); break;
                            case "Directory": sources.Add(new TranslationsDirectorySource(sourceKey)); break;
                        }
                    }
                }

                LanguageTraslator translator = new LanguageTraslator();

                foreach(TranslationsSource source in sources)
                    source.LoadTranslations(translator);
                
                // Stored only after every source has loaded; if a load throws, nothing is cached
                // and the next call tries again.
                s_Translators[configurationId] = translator;
                return translator;
            }
        }

        // configurationId is Name of key with configuration in Registry key (hkey_local_machine/software/Talteria/GlobalTranslator/[configurationId])
        // stringId ... string to translate (if null then empty string is returned)
        // languageId ... language to translate into (if null then empty string is returned)
        // minimal Registry configuration is empty key (hkey_local_machine/software/Talteria/GlobalTranslator/[configurationId])
        public static string GetString(string configurationId, string stringId, string languageId)
        {
            try
            {
                // A cache miss builds the translator through InitializeTranslator, which takes the
                // lock and stores the result.
                LanguageTraslator translator = s_Translators[configurationId] as LanguageTraslator;
                if (translator == null)
                    translator = InitializeTranslator(configurationId);

                return translator.GetString(stringId, languageId);
            }
            catch(Exception ex)
            {
                // Any failure is logged with its full text to the Application log under
                // EventLogSource, creating that source if absent. It is then rethrown with a
                // generic message and the original as inner exception.
                System.Diagnostics.EventLogPermission eventLogPermission = new System.Diagnostics.EventLogPermission(System.Security.Permissions.PermissionState.Unrestricted);
                eventLogPermission.Assert();
                if (!System.Diagnostics.EventLog.SourceExists(EventLogSource))
                    System.Diagnostics.EventLog.CreateEventSource(EventLogSource, EventLogName);
                System.Diagnostics.EventLog eventLog = new System.Diagnostics.EventLog(EventLogName);
                eventLog.Source = EventLogSource;
                eventLog.WriteEntry(ex.ToString(), System.Diagnostics.EventLogEntryType.Error);
                throw new Exception(EventLogMessage, ex);
            }
        }

        private const string RegistryPath = @"SOFTWARE\Talteria\GlobalTranslator";
        private const string EventLogSource = "TALTERIA.LanguageTranslator"; 
        private const string EventLogName = "Application";
        private const string EventLogMessage = "An error occured while translating using TALTERIA.LanguageTranslator.GlobalTranslator."; 
    }

	/// <summary>
	/// This class presents translation methods for language specific strings.
	/// </summary>
	public class LanguageTraslator
	{
		public LanguageTraslator()
		{
		}

        /// <summary>
        /// Chooses what RegisterString does when a language already has a translation for a string
        /// id: throw, keep the old value, or replace it.
        /// </summary>
        public enum StringDuplicityMode { ThrowException, ProtectExisting, OverwriteExisting };

        /// <summary>
        /// Adds translations from every file in directoryPath that matches filesMask, taking each
        /// file's language from GetLanguageId.
        /// </summary>
        public void LoadTranslationsFromDirectory(string directoryPath, string filesMask, StringDuplicityMode mode)
        {
            lock (m_Languages.SyncRoot)
            {
                System.Security.Permissions.FileIOPermission fileIOPermission = new System.Security.Permissions.FileIOPermission(System.Security.Permissions.PermissionState.Unrestricted);
                fileIOPermission.Assert();

                string[] languageFilesPaths = Directory.GetFiles(directoryPath, filesMask);
                foreach (string languageFilePath in languageFilesPaths)
                {
                    string languageId = GetLanguageId(languageFilePath);
                    // Files are read as code page 1250 text.
                    using (StreamReader reader = new StreamReader(languageFilePath, Encoding.GetEncoding(1250)))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // The split happens at the first '=' only, so 'title=A=B' registers
                            // 'A=B' for id 'title'; lines without '=' are skipped.
                            string[] nameValue = line.Split(new char[] { '=' },2);
                            if (nameValue.Length == 2)
                                RegisterString(nameValue[0], languageId, nameValue[1], mode);
                        }
                        reader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Runs selectCommand and registers each row with column 0 as the string id, column 1 as
        /// the language id and column 2 as the translation. A NULL or non-string in the first two
        /// columns reaches RegisterString as null, and its Trim call then throws.
        /// </summary>
        public void LoadTranslationsFromDatabase(string connectionString, string selectCommand, StringDuplicityMode mode)
        {
            lock (m_Languages.SyncRoot)
            {
                System.Data.SqlClient.SqlClientPermission sqlClientPermission = new System.Data.SqlClient.SqlClientPermission(System.Security.Permissions.PermissionState.Unrestricted);
                sqlClientPermission.Assert();

                using (System.Data.SqlClient.SqlConnection connection = new System.Data.SqlClient.SqlConnection(connectionString))
                {
                    connection.Open();
                    using (System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(selectCommand, connection))
                    {
                        using (System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                                RegisterString(reader[0] as string, reader[1] as string, reader[2] as string, mode);
                            reader.Close();
                        }
                    }
                    connection.Close();
                }
            }
        }

        public void Initialize()
        {
            lock (m_Languages.SyncRoot)
                m_Languages.Clear();
        }

        /// <summary>
        /// Clears and reloads in ThrowException mode under one lock. Monitor locks are reentrant,
        /// so the nested locks taken by Initialize and the loader do not block, and no other load
        /// or clear can run between the clear and the reload.
        /// </summary>
        public void InitializeFromDirectory(string directoryPath, string filesMask)
        {
            lock (m_Languages.SyncRoot)
            {
                Initialize();
                LoadTranslationsFromDirectory(directoryPath, filesMask, StringDuplicityMode.ThrowException);
            }
        }

        public void InitializeFromDatabase(string connectionString, string selectCommand)
        {
            lock (m_Languages.SyncRoot)
            {
                Initialize();
                LoadTranslationsFromDatabase(connectionString, selectCommand, StringDuplicityMode.ThrowException);
            }
        }
        /// <summary>
        /// Lookup with the S= marker enabled for missing strings.
        /// </summary>
        public string GetString(string stringId, string languageId)
        {
            return GetString(stringId, languageId, true);
        }

        /// <summary>
        /// Both ids are trimmed and lower-cased to match the keys RegisterString stored, but the
        /// markers echo the caller's original text. For example, languageId 'CS' with no such table
        /// gives 'L=CS=hello'. A known language that lacks the string gives 'S=CS=hello', or just
        /// stringId when addTranslatePrefix is false.
        /// </summary>
        public string GetString(string stringId, string languageId, bool addTranslatePrefix)
        {
            if (stringId == null || languageId == null)
                return string.Empty;
            string lowerStringId = stringId.Trim().ToLower();
            string lowerLanguageId = languageId.Trim().ToLower(); 
 
            Hashtable strings = m_Languages[lowerLanguageId] as Hashtable;
            if (strings == null)
                return String.Format("L={0}={1}", languageId, stringId);
            string translation = strings[lowerStringId] as string;
            if (translation == null)
                return addTranslatePrefix ? String.Format("S={0}={1}", languageId, stringId) : stringId;
            return translation;
        }

        /// <summary>
        /// Stores a translation under trimmed, lower-cased keys, so ' Hello ' and 'hello' are the
        /// same id, and creates the language's table on first use. The duplicate check only fires
        /// against a previously stored non-null value. ThrowException reports both the old and the
        /// new text, ProtectExisting keeps the old value, and OverwriteExisting falls through to
        /// replace it.
        /// </summary>
        protected void RegisterString(string stringId, string languageId, string newTranslation, StringDuplicityMode mode)
        {
            string lowerStringId =  stringId.Trim().ToLower();
            string lowerLanguageId = languageId.Trim().ToLower();


            Hashtable strings = m_Languages[lowerLanguageId] as Hashtable;
            if (strings == null)
            {
                strings = new Hashtable();
                m_Languages[lowerLanguageId] = strings;
            }

            string previousTranslation = strings[lowerStringId] as string;			
            if (previousTranslation != null && mode == StringDuplicityMode.ThrowException)
            {
                string message = "Cannot register translation '{0}' of string '{1}' in language '{2}' bacause translation '{3}' is already registered.";
                message = string.Format(message, newTranslation, stringId, languageId, previousTranslation);
                throw new Exception(message);
            }

            if (previousTranslation != null && mode == StringDuplicityMode.ProtectExisting)
                    return;

            strings[lowerStringId] = newTranslation;
        }

        /// <summary>
        /// Picks the language from the file name by splitting it on '.'. It returns the first
        /// neutral, then specific, culture name that equals a part exactly, case included, so
        /// 'texts.de.ini' gives 'de'. Without a match the name minus its last extension is used, so
        /// 'texts.ini' gives 'texts'.
        /// </summary>
        protected string GetLanguageId(string filePath)
        {
            string language = Path.GetFileName(filePath);
            string[] splits = language.Split(new char[] { '.' });
            ArrayList cultures = new ArrayList();
            cultures.AddRange(CultureInfo.GetCultures(CultureTypes.NeutralCultures));
            cultures.AddRange(CultureInfo.GetCultures(CultureTypes.SpecificCultures));
            foreach (CultureInfo culture in cultures)
                foreach (string splitCandidate in splits)
                    if (splitCandidate == culture.Name)
                        return splitCandidate;
            return Path.GetFileNameWithoutExtension(filePath);
        }

        /// <summary>
        /// Reloads from languagesFolder with the '*.ini' mask in ThrowException mode.
        /// </summary>
        [Obsolete]
        public void Initialize(string languagesFolder, bool debug)
        {
            lock (this)
                InitializeFromDirectory(languagesFolder, "*.ini");
        }

        /// <summary>
        /// Returns the two-argument GetString result for the same ids.
        /// </summary>
        [Obsolete]
        public string WriteText(string stringId, string languageId, Object o)
        {
            return GetString(stringId, languageId);
        }


        /// <summary>
        /// Maps a lower-cased language id to a Hashtable of lower-cased string id to translation;
        /// its SyncRoot is the lock that every loader and clear takes.
        /// </summary>
        private Hashtable m_Languages = new Hashtable();
	}
}
