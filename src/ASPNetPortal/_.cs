namespace ASPNetPortal
{
	/// <summary>
	/// Localized strings where no instance is at hand: _.__["KEY"].
	/// </summary>
	public class _ : Components._
	{
		public static readonly _ __ = new _();
	}
}
