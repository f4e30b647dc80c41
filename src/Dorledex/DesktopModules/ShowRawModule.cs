/*
 * Makes `Coral.DesktopModules.ShowRawModule` available in this namespace, adding no members.
 */
namespace Dorledex.DesktopModules
{
	public class ShowRawModule : Coral.DesktopModules.ShowRawModule
	{
		public ShowRawModule() {}	
	}
}
