using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using languageSupport;
using TALTERIA.LanguageTranslator;

namespace Talteria.CRM.Core.Localization
{
	/// <summary>
	/// Localized strings of the program. The texts are the Languages\*.ini files of the web folder
	/// (windows-1250, one "key=text" a line, the language in the file name), read and cached by
	/// languageSupport.Translate in the language of the current thread's culture.
	/// </summary>
	public sealed class Translator
	{
		private static object syncLock = new object();

		private Translator()
		{
		}

		/// <summary>
		/// Text of the key in the current language; the key itself when there is none.
		/// </summary>
		public static string ReturnLocString(string key)
		{
			return Translate.Instance.GetTranslate(key);
		}

		public static string GetTranslation(string key)
		{
			return ReturnLocString(key);
		}

		/// <summary>
		/// Adds the key with its text to the language's file.
		/// </summary>
		public static void CreateLocString(string key, Languages language, string text)
		{
			lock (syncLock)
			{
				string file = Path.Combine(LanguagesFolder, CultureName(language) + ".ini");
				using (StreamWriter writer = new StreamWriter(file, true, Encoding.GetEncoding(1250)))
					writer.WriteLine(key + "=" + text);
				Translate.Reload();
			}
		}

		public static void CreateLocStringForAllLanguages(string key, string text)
		{
			foreach (Languages language in Enum.GetValues(typeof(Languages)))
				CreateLocString(key, language, text);
		}

		/// <summary>
		/// Replaces the key's text in the language's files; adds it when the language has none.
		/// </summary>
		public static void UpdateLocString(string key, Languages language, string text)
		{
			lock (syncLock)
			{
				if (ReplaceInFiles(key, CultureName(language), key + "=" + text) == 0)
					CreateLocString(key, language, text);
				Translate.Reload();
			}
		}

		/// <summary>
		/// Removes the key from the files of every language.
		/// </summary>
		public static void DeleteLocString(string key)
		{
			lock (syncLock)
			{
				ReplaceInFiles(key, null, null);
				Translate.Reload();
			}
		}

		private static string LanguagesFolder
		{
			get { return Path.Combine(Translate.GetStringFromAppSettings("WebFolder"), "Languages"); }
		}

		private static string CultureName(Languages language)
		{
			return new CultureInfo((int)language).Name;
		}

		/// <summary>
		/// Puts newLine (null: nothing) in place of the key's lines in the files of the culture
		/// (null: of every culture); returns how many lines were replaced.
		/// </summary>
		private static int ReplaceInFiles(string key, string cultureName, string newLine)
		{
			int found = 0;
			string id = key.Trim().ToLower();
			LanguageFiles files = new LanguageFiles();
			foreach (string file in Directory.GetFiles(LanguagesFolder, "*.ini"))
			{
				if (cultureName != null && string.Compare(files.LanguageOf(file), cultureName, true) != 0)
					continue;
				ArrayList lines = new ArrayList();
				bool changed = false;
				using (StreamReader reader = new StreamReader(file, Encoding.GetEncoding(1250)))
				{
					string line;
					while ((line = reader.ReadLine()) != null)
					{
						string[] nameValue = line.Split(new char[] { '=' }, 2);
						if (nameValue.Length == 2 && nameValue[0].Trim().ToLower() == id)
						{
							changed = true;
							found++;
							if (newLine != null)
								lines.Add(newLine);
						}
						else
							lines.Add(line);
					}
				}
				if (changed)
					using (StreamWriter writer = new StreamWriter(file, false, Encoding.GetEncoding(1250)))
						foreach (string line in lines)
							writer.WriteLine(line);
			}
			return found;
		}

		/// <summary>
		/// Gives the language of a file by the name rule of the translator that reads them.
		/// </summary>
		private class LanguageFiles : LanguageTraslator
		{
			public string LanguageOf(string filePath)
			{
				return GetLanguageId(filePath);
			}
		}
	}
}
