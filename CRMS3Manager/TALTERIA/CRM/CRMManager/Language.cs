/*
 * Looks up localized strings by key in an embedded resource set, creating one shared
 * ResourceManager on first lookup; the static helper reuses one lazily created instance.
 */
using System.Resources;
using System.Reflection;

namespace TALTERIA.CRM.CRMManager
{
	public class Language : Talteria.CRM.Core.Localization.ITranslator
	{
		private static ResourceManager manager=null;
		private static Language m_Language=null;

		public string GetTranslation(string key)
		{
			if(manager==null)
				manager=new ResourceManager("TALTERIA.CRM.CRMManager.Resources.Language",Assembly.GetExecutingAssembly());;                         						
						
			// GetString returns null when no entry matches the key.
			return manager.GetString(key);
		}

		public static string GetTranslationS(string key)
		{
			if(m_Language==null)
				m_Language=new Language();					
						
			return m_Language.GetTranslation(key);
		}
	}
}
