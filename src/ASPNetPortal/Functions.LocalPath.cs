namespace ASPNetPortal
{
	public partial class Functions
	{
		/// <summary>The folder of the site on the disk, without a closing separator.</summary>
		public static string GetCurrentLocalPath
		{
			get { return System.Web.HttpRuntime.AppDomainAppPath.TrimEnd('/', '\\'); }
		}
	}
}
