/*
 * Command-line tool that rewrites an ASP.NET web.config in place from seven positional arguments.
 * Main reads the arguments, asserts file access for the given path and calls WriteWebConfig, which
 * loads the XML, fills appSettings values and globalization attributes, then saves over the same
 * file. Any exception from that work is written to the Application event log.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Permissions;
using System.Xml;

namespace Setup {
	public class Program {
		public void WriteWebConfig(string filePath, string connString, string culture, string customization, string defaultCountry, string smtpServer, string reportConnectionString) {
			XmlDocument doc = new XmlDocument();
			doc.Load(filePath);
			string encoding = null;
			// Only two cultures are accepted, and the chosen encoding is later used for both
			// request and response encoding; any other culture throws here, before anything is
			// changed or saved.
			switch (culture) {
				case "cs-CZ":
					encoding = "windows-1250";
					break;
				case "en-GB":
					encoding = "utf-8";
					break;
				default:
					throw new NotSupportedException();
			}
			FileInfo file = new FileInfo(filePath);
			// The Languages and Offers folders must sit beside the config file; if either is
			// missing, the [0] index throws IndexOutOfRangeException, which Main logs.
			DirectoryInfo languageDirectory = file.Directory.GetDirectories("Languages")[0];
			DirectoryInfo offers = file.Directory.GetDirectories("Offers")[0];
			DirectoryInfo webFolder = file.Directory;
			KeyValuePair<string, string>[] settings = new[] {
				new KeyValuePair<string, string>("LanguageDirectory", languageDirectory.FullName),
				new KeyValuePair<string, string>("SharePathToOffers", offers.FullName),
				new KeyValuePair<string, string>("WebFolder", webFolder.FullName),
				new KeyValuePair<string, string>("MfcrResClient_LogFilePath", Path.Combine(webFolder.FullName, "MfcrResClient.log")),
				new KeyValuePair<string, string>("MfcrListClient_LogFilePath", Path.Combine(webFolder.FullName, "MfcrListClient.log")),
				new KeyValuePair<string, string>("UrlToLicenseManagerWeb", string.Empty),
				new KeyValuePair<string, string>("OlapConnectionString", string.Empty),
				new KeyValuePair<string, string>("ImportedListsDBConnectionString", connString),
				new KeyValuePair<string, string>("ServerSideViewStateConnectionString", connString),
				new KeyValuePair<string, string>("ConnectionString", connString),
				new KeyValuePair<string, string>("ReportsConnectionString", reportConnectionString),
				new KeyValuePair<string, string>("DefaultCulture", culture),
				new KeyValuePair<string, string>("DefaultCountry", defaultCountry),
				new KeyValuePair<string, string>("Customization", customization),
				new KeyValuePair<string, string>("MailSmtpServer", smtpServer)
			};
			// Only keys already present under appSettings get their value replaced; a key with no
			// matching add element is skipped rather than added.
			foreach (KeyValuePair<string, string> setting in settings) {
				string value = setting.Value;
				string key = setting.Key;
				XmlElement elm = (XmlElement)doc.SelectSingleNode(string.Format("/configuration/appSettings/add[@key='{0}']", key));
				if (elm != null)
					elm.SetAttribute("value", value);
			}
			// The globalization element is required: without it the cast yields null and the first
			// SetAttribute throws NullReferenceException.
			XmlElement globElm = (XmlElement)doc.SelectSingleNode("/configuration/system.web/globalization");
			globElm.SetAttribute("requestEncoding", encoding);
			globElm.SetAttribute("responseEncoding", encoding);
			globElm.SetAttribute("culture", culture);
			globElm.SetAttribute("uiCulture", culture);
			// Saving overwrites the original file that was loaded above.
			doc.Save(filePath);
		}

		static int Main(string[] args) {
			Program instance = new Program();
			string filePath = args[0];
			string connString = args[1];
			string culture = args[2];
			string customization = args[3];
			string defaultCountry = args[4];
			string smtpServer = args[5];
			string reportConnectionString = args[6];
			// Exit code 0 means the config was written and 1 means an exception was logged.
			try {
				FileIOPermission fp = new FileIOPermission(FileIOPermissionAccess.AllAccess, filePath);
				fp.Assert();
				instance.WriteWebConfig(filePath, connString, culture, customization, defaultCountry, smtpServer, reportConnectionString);
				return 0;
			} catch (Exception e) {
				// The event source is registered under the Application log on first use, so the
				// entry below has a source to write under.
				if (!EventLog.SourceExists(".NETRuntime"))
					EventLog.CreateEventSource(".NETRuntime", "Application");
				EventLog log = new EventLog();
				log.Source = ".NETRuntime";
				log.WriteEntry(string.Format("{0}\n{1}", e.Message, e.StackTrace));
				log.Close();
				return 1;
			}
		}
	}
}
