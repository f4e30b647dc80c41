namespace Pharma.Services 
{
	/// <summary>
	/// Directie referite
	/// </summary>
	public enum ReferenceDirection {Is=1,Has=2}		
}
