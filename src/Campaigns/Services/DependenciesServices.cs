/*
 * Declares a class with no members in the Campaigns.Services namespace.
 */
using ASPNetPortal.Components.Campaigns.DataLayer;

namespace Campaigns.Services
{	
    public class DependenciesServices
	{
	}
}
