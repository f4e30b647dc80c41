namespace Dorledex.DesktopModules.Customization
{
  public enum DisplayMode
  {
    Display = 0,
    Edit = 1,
    Search = 2
  }
}
