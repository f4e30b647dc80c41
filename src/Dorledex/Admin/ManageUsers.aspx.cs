/*
 * Reuses ASPNetPortal.ManageUsers unchanged under the Dorledex.Admin namespace; the constructor
 * adds nothing.
 */
using ASPNetPortal;

namespace Dorledex.Admin
{
    public class ManageUsers : ASPNetPortal.ManageUsers
    {
        public ManageUsers()
        {
        }
    }
}
