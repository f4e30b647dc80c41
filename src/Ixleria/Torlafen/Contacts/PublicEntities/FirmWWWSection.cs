using System.Xml.Serialization;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Serves as direct representation of the corresponding Database table.
	/// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	public class FirmWWWSection
	{
		/// <summary>
		/// Plain fields with no constructor logic. Every value is set by the caller.
		/// </summary>
		public string	Label;
		public int		IdSection;
		public int		IdTab;
	}
}
