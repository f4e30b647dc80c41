namespace Dorledex
{
  /// <summary>
  /// The rights half of the portal security now lives in ASPNetPortal.PortalSecurity (partial,
  /// with the user half); this name keeps the callers in namespace Dorledex working.
  /// </summary>
  public class PortalSecurity : ASPNetPortal.PortalSecurity
  {
  }
}
