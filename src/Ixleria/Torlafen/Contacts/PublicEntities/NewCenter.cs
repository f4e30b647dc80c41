namespace Ixleria.Torlafen.Contacts.PublicEntities
{
	/// <summary>
	/// Serves as direct representation of the corresponding Database table.
	/// </summary>
	public class NewCenter : NewHeadQuarters, INewCenter
	{
		/// <summary>
		/// Adds no fields and only marks the object as an INewCenter.
		/// </summary>
		public NewCenter()
			:base()
		{
			
		}
	}
}
