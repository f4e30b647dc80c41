namespace Dorledex.Components
{
	/// <summary>
	/// Helpers of the document lists.
	/// </summary>
	public partial class Functions
	{
		/// <summary>
		/// URL of the icon of a document file type (extension without the dot), in the images
		/// folder of the current skin: icon_&lt;ext&gt;.gif.
		/// </summary>
		public static string ReturnDocumentIcon(string extension)
		{
			return Dorledex.Functions.GetCurrentImagesFolder + "/icon_" + extension.ToLower() + ".gif";
		}
	}
}
