namespace ASPNetPortal
{
	/// <summary>
	/// The CRM objects a page shows (ICRMWebPage); a plain portal page shows none.
	/// </summary>
	public partial class Portal
	{
		public virtual Ixleria.Torlafen.Contacts.PublicEntities.IBasicHeadQuarters HeadQuarter
		{
			get { return null; }
		}

		public virtual Ixleria.Torlafen.Activities.Entities.IBusinessOpportunity BusinessOpportunity
		{
			get { return null; }
		}

		public virtual Ixleria.Torlafen.Contacts.PublicEntities.IBasicPerson Person
		{
			get { return null; }
		}
	}
}
