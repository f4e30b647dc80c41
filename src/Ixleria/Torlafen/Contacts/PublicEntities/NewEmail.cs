namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary> 
	/// Serves as direct representation of the corresponding Database table.
	/// Different selects(View etc.) should be handled by different type (and use their attributes would be nice if possible?)
	/// </summary>
	public class NewEmail:Email,INewEmail
	{
		/// <summary>
		/// The address goes through Email's constructor, which applies EmptyStringToNull without
		/// the length check of the Address setter.
		/// </summary>
		public NewEmail(string address)
			:base(address)
		{
		}
	}
}
