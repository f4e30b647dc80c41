using System;

namespace Ixleria.Torlafen.Activities.Entities
{
	/// <summary>
	/// The business opportunity was not found. Thrown by the data layer, tested by the error page;
	/// in this namespace because both see it.
	/// </summary>
	public class BusinessOpportunityNotFoundException : System.ApplicationException
	{
		public BusinessOpportunityNotFoundException(int primaryKey) : base("Business opportunity not found: " + primaryKey) { }
	}
}
