namespace Dorledex.Admin
{
  /// <summary>
  ///		Summary description for EditAccessDenied.
  ///		This is an example of code-behind for page-layout
  /// </summary>
  public abstract class EditAccessDenied : ASPNetPortal.Admin.EditAccessDenied
  {

  }
}
