using ASPNetPortal;
using ASPNetPortal.Security;
using Coral.Services;

namespace Dorledex.Admin
{
    public class ManageUsers : ASPNetPortal.ManageUsers
    {
        public ManageUsers()
        {
        }
    }
}
