/*
 * Contract for containers that return their site map entries for a given module ID.
 */
namespace ASPNetPortal {
	public interface ISiteMapContainer {
	  SiteMapEntry[] getContent(int moduleID);
	}
}
