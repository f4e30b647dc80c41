namespace Talteria.CRM.Core.Localization
{
	/// <summary>
	/// Important: Dropdown List of languages is in LookUp table and 
	/// page -> \TalteriaCRM\TalteriaCRM.Web\DialogHandlers\LocalizationDialog.aspx.cs
	/// </summary>
	public enum Languages:int
	{
		/// <summary>
		/// Values match Windows LCIDs, so they can be cast to and from culture identifiers.
		/// </summary>
		CzechRepublic	= 1029,
		UnitedKingdom	= 2057,
	}

    /// <summary>
    /// Maps a text code to its translated string.
    /// </summary>
    public interface ITranslator
    {
        string GetTranslation(string code);
    }

}
