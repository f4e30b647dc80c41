namespace Talteria.CRM.Registers.Interfaces
{
	/// <summary>
	/// Kinds of register a plugin can implement (one collection each in Service).
	/// </summary>
	public enum RegisterType
	{
		Map,
		SubjectDataId,
		SubjectDataName,
		SubjectViewId,
		SubjectViewName
	}
}
