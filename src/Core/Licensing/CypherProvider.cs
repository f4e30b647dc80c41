namespace Core.Licensing
{
	/// <summary>
	/// Which encryption software should be used
	/// </summary>
	public enum CypherProvider
	{
		/// <summary>
		/// The numeric values may be stored or compared, so keep them when adding members.
		/// </summary>
		CryptObject = 0,
		CryptObjectSimple = 1
	}
}
