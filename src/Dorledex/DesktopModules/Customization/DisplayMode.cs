namespace Dorledex.DesktopModules.Customization
{
  /// <summary>
  /// Explicit values 0 to 4 keep integer casts stable if members are reordered.
  /// </summary>
  public enum DisplayMode
  {
    Display = 0,
    Edit = 1,
    Search = 2,
    // the modes of the one-field loader (UserFieldLoaderControl): its editor, or its value as text,
    // each under the field's name
    EnableWithDescriptionAndLabel = 3,
    DisableWithDescription = 4
  }
}
