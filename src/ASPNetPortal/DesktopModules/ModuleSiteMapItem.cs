/*
 * Holds a name plus a tab id and a module id, with no behavior.
 */
namespace ASPNetPortal.DesktopModules {
  internal class ModuleSiteMapItem  {
    public string name;
    public int TabId;
    public int ModuleId;
    public ModuleSiteMapItem() {
    }
  }
}
