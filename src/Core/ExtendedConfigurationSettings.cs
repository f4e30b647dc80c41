using System;
using System.IO;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.Configuration;

namespace Core
{
	/// <summary>
	/// Extended configuration settings class
	/// </summary>
	public class ExtendedConfigurationSettings
	{
		/// <summary>
		/// Shared (static) object of type ExtendedConfigurationSettings
		/// </summary>
		private static ExtendedConfigurationSettings appSettings = new ExtendedConfigurationSettings();
		/// <summary>
		/// Single process-wide instance; the private constructor prevents any other instance.
		/// </summary>
		public static ExtendedConfigurationSettings AppSettings
		{
			get
			{
				return appSettings;
			}
		}

		/// <summary>
		/// Hashtable containing read or written values
		/// </summary>
		private Hashtable data = new Hashtable();


		/// <summary>
		/// Class instantiation
		/// </summary>
		private ExtendedConfigurationSettings()
		{
		}

		/// <summary>
		/// Returns a string value from the config file.
		/// </summary>
		public string this[string Index]
		{
			get
			{
				// A missing key is cached too (as null), so the file is not reread for it until a
				// write empties the cache.
				if (data.ContainsKey(Index))
					return (string)data[Index];
				else
				{
					data[Index] = GetAppSettings(Index);
					return (string)data[Index];
				}
			}

			set 
			{ 
				// The cache is updated before the file write, but a successful file write then
				// replaces the whole cache with an empty one.
				data[Index] = value;
				WriteSetting(Index, value);
			}
		}

		/// <summary>
		/// Loads the AppSettings section from the entry assembly's config file.
		/// 
		/// Returns null if the section does not exist, or if the requested key
		/// is undefined.
		/// </summary>
		/// <param name="index">Index of Key in AppSettings</param>
		/// <returns>Read value</returns>
		public static string GetAppSettings(string index)
		{
			string returnValue = null;
			XmlDocument doc = loadConfigDocument();

			// If there is no config doc then get the value from the application configuration
			if (doc == null)
				return System.Configuration.ConfigurationSettings.AppSettings[index];

			XmlNode appSettingsNode = doc.SelectSingleNode("//appSettings");
			if (appSettingsNode != null)
			{
				// Key matching is case-insensitive for ASCII letters: both the stored key and the
				// requested index are lowercased before comparing.
				XmlElement addElement = (XmlElement)appSettingsNode.SelectSingleNode(
					string.Format("//add[translate(@key, \"ABCDEFGHIJKLMNOPQRSTUVWXYZ\", \"abcdefghijklmnopqrstuvwxyz\")='{0}']", index.ToLower()));
				if (addElement != null)
					returnValue = addElement.Attributes["value"].Value;
			}
			return returnValue;

		}
		
		/// <summary>
		/// Writes a key/value pair in the AppSettings section of the entry assembly's config file.
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="value">Value to write</param>
		public void WriteSetting(string key, string value)
		{
			XmlDocument doc = loadConfigDocument();

			// Without a config file the value is kept in memory only
			if (doc == null)
				return;

			// Every later read of any key goes back to the file after this.
			data = new Hashtable();
		
			// retrieve appSettings node
			XmlNode node = doc.SelectSingleNode("//appSettings");

			if (node == null)
				throw new InvalidOperationException("appSettings section not found in config file.");

			try 
			{
				// select the 'add' element that contains the key
				XmlElement elem = (XmlElement)node.SelectSingleNode(string.Format("//add[@key='{0}']", key));

				if (elem != null)
				{
					// add value
					elem.SetAttribute("value", value);
				}
				else
				{
					// key was not found so create the 'add' element 
					// and set it's key/value attributes 
					elem = doc.CreateElement("add");
					elem.SetAttribute("key", key);
					elem.SetAttribute("value", value);
					node.AppendChild(elem);
				}
				// Saves the whole document back to the entry assembly's config file, overwriting
				// it.
				doc.Save(getConfigFilePath());
			}
			catch
			{
				throw;
			}
		}

		private static XmlDocument loadConfigDocument()
		{
			// retrieve the config file path
			if(getConfigFilePath() == null)
				return null;

			XmlDocument doc = null;
			try 
			{
				doc = new XmlDocument();
				// External DTDs and entities are not fetched while loading.
				doc.XmlResolver = null;
				doc.Load(getConfigFilePath());
				
				return doc;
			}
			catch (System.IO.FileNotFoundException e) 
			{
				// A path exists but no file is there: reported as a general Exception that wraps
				// the original.
				throw new Exception("No configuration file found:" + getConfigFilePath(), e);
			}
		}


		/// <summary>
		/// Retrieves the config file path for the current executed file.
		/// </summary>
		/// <returns>Config file path for current executed file </returns>
		private static string getConfigFilePath()
		{
			string fullpath = null;
			// No entry assembly (for example, when hosted by ASP.NET) yields null, which callers
			// treat as "no config file".
			if (Assembly.GetEntryAssembly() != null)
				fullpath = Assembly.GetEntryAssembly().Location + ".config";
			return fullpath;
		}
	}
}
