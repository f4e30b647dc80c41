using System;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Configuration;
using TALTERIA.LanguageTranslator;

namespace languageSupport
{
	public sealed class Translate
	{
		private static Translate mInstance=null;
		private static bool _addTransaltePrefix=true;
		/// <summary>
		/// This is static, so it is shared by every instance.
		/// </summary>
		private static LanguageTraslator _lang;
		static private object syncLock=new object();
		static private bool mReload=false;

		/// <summary>
		/// ignores the current cache of translations and re-reads languages from new files
		/// </summary>
		public static void Reload()
		{
			lock (syncLock) 
			{
				mReload=true;
			}
		}

		/// <summary>
		/// gets the one instance of Translate, thread safe
		/// </summary>
		public static Translate Instance
		{
			get
			{
				if ((mInstance==null)||mReload)
				{
					lock (syncLock) 
					{
						// using this form of locking handles multithreaded use
						if ((mInstance==null)||mReload)
						{
							// A reload builds a fresh instance, and its constructor replaces the
							// static _lang, so callers holding the old instance also read the new
							// files.
							mInstance=new Translate();
							mReload=false;
						}
					}
				}
				return mInstance;
			}
		}

		/// <summary>
		///  loads the catalogs, only called when the instance is created
		/// </summary>
		private Translate()
		{
			// read the entire directory
			_lang = new LanguageTraslator();
			// Path.Combine throws if WebFolder is not configured.
			_lang.InitializeFromDirectory(Path.Combine(GetStringFromAppSettings("WebFolder"), "Languages"), "*.ini");

			// Boolean.Parse throws if AddTranslatePrefix is missing or not "true"/"false", so a
			// bad setting makes Instance fail on every call.
			_addTransaltePrefix=Boolean.Parse(GetStringFromAppSettings("AddTranslatePrefix"));
		}

		/// <summary>
		/// This method returns the current language string
		/// </summary>
		/// <param name="indexTransl">The key of the string to get </param>
		/// <returns>string value for the current language or the key if not found</returns>
		public string GetTranslate(string indexTransl)
		{
			// gets the current culture from the running "thread"
				CultureInfo ci = Thread.CurrentThread.CurrentCulture;
			
			string basestring = _lang.GetString(indexTransl, ci.Name, _addTransaltePrefix);
			
			// An empty result counts as "not found", so a key whose translation is deliberately
			// empty comes back as the key itself.
			if (basestring!=string.Empty)
				return basestring;
			else
				return indexTransl;
		}

		public static string GetStringFromAppSettings(string name)
		{
			return ConfigurationSettings.AppSettings[name];
		}
	}
}
