// Namespaces that files of this part name in their usings but take no type from.
namespace Talteria.CRM.Core.DataAccess { }
namespace Dorledex.Crypto { }

namespace ASPNetPortal
{
	/// <summary>
	/// The security of a portlet: the portal's security as an instance.
	/// </summary>
	public class PortalSecurity1 : PortalSecurity
	{
	}
}
