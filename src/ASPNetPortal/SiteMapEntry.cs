/*
 * Holds a URL, text, target and ID as plain public fields.
 */
namespace ASPNetPortal {
  public class SiteMapEntry  {
    public string URL;
    public string Text;
    public string Target;
    public string ID;
    
  }
}
