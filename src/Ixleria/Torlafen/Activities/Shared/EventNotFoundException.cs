using System;

namespace Ixleria.Torlafen.Activities.Shared
{
	/// <summary>
	/// The event (activity) was not found. Thrown by the data layer, caught by the event services;
	/// in this namespace because both see it.
	/// </summary>
	public class EventNotFoundException : System.ApplicationException
	{
		public EventNotFoundException(string id) : base("Event not found: " + id) { }
		public EventNotFoundException(int id) : base("Event not found: " + id) { }
	}
}
