namespace Coral.Components
{
	public partial class StringFunctions
	{
		/// <summary>
		/// See Dorledex.Core.StringFunctions.IsEmptyString.
		/// </summary>
		public static bool IsEmptyString(string checkedString)
		{
			// This only delegates, so both give the same answer for every input.
			return Dorledex.Core.StringFunctions.IsEmptyString(checkedString);
		}
	}
}
