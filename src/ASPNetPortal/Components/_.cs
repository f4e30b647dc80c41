using Talteria.CRM.Core.Localization;

namespace ASPNetPortal.Components
{
	/// <summary>
	/// Localized strings for pages and controls: _["KEY"] is the text of KEY in the current
	/// language, or KEY itself when there is none.
	/// </summary>
	public class _
	{
		public string this[string key]
		{
			get { return Translator.ReturnLocString(key); }
		}
	}
}
