namespace Talteria.CRM.Registers.Interfaces
{
	// The interfaces a register plugin implements (a public type with a parameterless constructor
	// and a VersionAttribute); Service files each loaded type under the interfaces it implements.

	/// <summary>
	/// Shows an address on a map.
	/// </summary>
	public interface IMapRegister
	{
		/// <summary>
		/// Address of the map page that shows the address.
		/// </summary>
		string GetMapUrl(string street, string city, string countryName, string countryISO3);
	}

	/// <summary>
	/// Data of a subject (company) found by its registration number.
	/// </summary>
	public interface ISubjectDataIdRegister
	{
	}

	/// <summary>
	/// Data of a subject (company) found by its name.
	/// </summary>
	public interface ISubjectDataNameRegister
	{
	}

	/// <summary>
	/// View of a subject's register entry by its registration number.
	/// </summary>
	public interface ISubjectViewIdRegister
	{
	}

	/// <summary>
	/// View of a subject's register entry by its name.
	/// </summary>
	public interface ISubjectViewNameRegister
	{
	}
}
