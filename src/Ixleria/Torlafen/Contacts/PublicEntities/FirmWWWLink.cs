using System;
using System.Data;
using System.Xml.Serialization;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Serves as direct representation of the corresponding Database table.
	/// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	public class FirmWWWLink
	{
		public int		IdLink;
		public int		IdSection;
		public string	Label;
		public string	Url;
		public string	IconPath;
		public bool		HasIcon;
		public bool		Comprehensive;

		/// <summary>
		/// id_Link and id_Section go through text and int.Parse. A DBNull Icon sets HasIcon false
		/// and IconPath to empty. Comprehensive is cast, so it must not be DBNull.
		/// </summary>
		public FirmWWWLink(DataRow dr)
		{
			IdLink			= int.Parse(dr["id_Link"].ToString());
			IdSection		= int.Parse(dr["id_Section"].ToString());
			Label			= dr["Label"].ToString();
			Url				= dr["Url"].ToString();
			HasIcon			= !(dr["Icon"] is DBNull);
			Comprehensive	= (bool)dr["Comprehensive"];
			IconPath        = HasIcon? dr["Icon"].ToString():"";
		}

		public FirmWWWLink()
		{
			
		}
	}
}
