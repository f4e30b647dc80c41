/*
 * Reads and writes appSettings entries in an XML config file, by default the entry assembly's path
 * plus ".config". The string indexer caches each looked-up value in a hashtable; on a miss it
 * reloads the file and matches the key case-insensitively, falling back to
 * ConfigurationSettings.AppSettings when no path is set. Setting a value, or an appender's file
 * path, clears the cache, reloads the document, edits it and saves it back. A save refused for
 * lack of permission is reported once per path in a message box.
 */
using System;
using System.Xml;
using System.Reflection;
using System.Collections;
using System.Configuration;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CRMS3Manager
{
	public class ExtendedConfigurationSettings
	{
		/// <summary>
		/// Paths already reported as unwritable, so the access-denied box appears at most once per
		/// path for this instance.
		/// </summary>
		private Hashtable Alerts = new Hashtable();
		private string _PathToConfig;
		/// <summary>
		/// Values read through the indexer, keyed by the exact index string; a missing key is
		/// cached as null, so it is not reread until a write clears the cache.
		/// </summary>
		private Hashtable data = new Hashtable();

		public ExtendedConfigurationSettings()
		{
			this.PathToConfig = ExtendedConfigurationSettings.getConfigMyFilePath();
		}

		public ExtendedConfigurationSettings(string pathToConfig)
		{
			this.PathToConfig = pathToConfig;
		}

		private string PathToConfig
		{
			set { _PathToConfig = value;}
			get { return _PathToConfig; }
		}

		public string this[string Index]
		{
			get
			{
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
				data[Index] = value;
				WriteSetting(Index, value);
			}
		}

		private string GetAppSettings(string index)
		{
			string value = null;

			XmlDocument configDocument = loadConfigDocument();

			if (configDocument == null)
				return System.Configuration.ConfigurationSettings.AppSettings[index];

			XmlNode xmlNode = configDocument.SelectSingleNode("//appSettings");

			if (xmlNode != null)
			{
				// Both the attribute and the requested key are lowercased, so "Foo" matches
				// key="foo"; only ASCII letters A to Z are folded.
				XmlElement xmlElement = (XmlElement)xmlNode.SelectSingleNode(string.Format("//add[translate(@key, \"ABCDEFGHIJKLMNOPQRSTUVWXYZ\", \"abcdefghijklmnopqrstuvwxyz\")='{0}']", index.ToLower()));

				if (xmlElement != null)
					value = xmlElement.Attributes["value"].Value;
			}
			return value;
		}

		private void WriteSetting(string key, string value)
		{
			// Clears the whole cache so later reads go back to the file.
			data = new Hashtable();
            XmlDocument source = loadConfigDocument();
            XmlNode xmlNode = source.SelectSingleNode("//appSettings");

			if (xmlNode == null)
				throw new InvalidOperationException("appSettings section not found in config file.");
			
			// Unlike reading, this match is case-sensitive, so a key differing only in case gets a
			// new add element.
			XmlElement xmlElement = (XmlElement)xmlNode.SelectSingleNode(string.Format("//add[@key='{0}']", key));

			if (xmlElement != null)
			{
				xmlElement.SetAttribute("value", value);
			}
			else
			{
				xmlElement = source.CreateElement("add");
				xmlElement.SetAttribute("key", key);
				xmlElement.SetAttribute("value", value);
				xmlNode.AppendChild(xmlElement);
			}

			try
			{
				source.Save(getConfigFilePath());
			}
			catch(System.UnauthorizedAccessException)
			{
				string Path = getConfigFilePath();

				if (!Alerts.ContainsKey(Path))
				{
					Alerts.Add( Path, true );

					MessageBox.Show(
						string.Format (TALTERIA.CRM.CRMManager.Language.GetTranslationS("ExtendedConfigurationSettings.AccessDenied"), getConfigFilePath()),
						TALTERIA.CRM.CRMManager.Language.GetTranslationS("ExtendedConfigurationSettings.CannotSaveSettings"),
						MessageBoxButtons.OK,
						MessageBoxIcon.Error
						);
				}
			}
		}

		public void WriteAppender(string appenderName, string value)
		{
			data = new Hashtable();
            XmlDocument source = loadConfigDocument();
			// Targets the file child of the named appender; if none matches, nothing is changed or
			// saved.
			XmlElement xmlElement = (XmlElement)source.SelectSingleNode( string.Format( "//appender[@name='{0}']/file", appenderName ) );

			if (xmlElement != null)
			{
				xmlElement.SetAttribute( "value", value );
				source.Save(getConfigFilePath());
			}
		}

		private XmlDocument loadConfigDocument()
		{
			if (getConfigFilePath() == null) 
				return null;			
            else
            {
                XmlDocument doc = null;
                doc = new XmlDocument();
                doc.Load(getConfigFilePath());
                return doc;
            }

		}

		private string getConfigFilePath()
		{
			return PathToConfig;
		}

		public static string getConfigMyFilePath()
		{
			string path = null;
			if (Assembly.GetEntryAssembly() != null)
				path = Assembly.GetEntryAssembly().Location + ".config";
			return path;
		}
	}
}
