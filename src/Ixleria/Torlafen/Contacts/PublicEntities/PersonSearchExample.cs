/*
 * Exposes BasicPersonSearchExample through the IPersonSearchExample interface without adding
 * members; construction only runs the base constructor.
 */
using ASPNetPortal;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for PersonSearchExample.
    /// </summary>
    public class PersonSearchExample : BasicPersonSearchExample, IPersonSearchExample
    {
        public PersonSearchExample() 
            : base()
        { }
    }
}
