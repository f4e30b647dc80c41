namespace Talteria.CRM.Core.Licensing
{
	using System;

	/// <summary>
	/// More users work in a subsystem than the licence allows.
	/// </summary>
	public class LicenseSubsystemsExceeding : ApplicationException
	{
		public LicenseSubsystemsExceeding(string message) : base(message)
		{}
	}

	/// <summary>
	/// More contacts than the unregistered Start edition allows.
	/// </summary>
	public class LicenseContactsExcceding : ApplicationException
	{
		public LicenseContactsExcceding(string message) : base(message)
		{}
	}

	/// <summary>
	/// The licence does not include the subsystem asked for.
	/// </summary>
	public class SubsystemNotLicencedException : ApplicationException
	{
		public SubsystemNotLicencedException(string message) : base(message)
		{}
	}
}
