using Ixleria.Torlafen.Contacts.Support;

namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for NewPhone.
    /// </summary>
    public class NewPhone : Phone, INewPhone
    {
        /// <summary>
        /// There is only a string constructor, and an empty number is stored as null, as in
        /// Phone(string).
        /// </summary>
        public NewPhone(string number) 
            : base(number)
            { }
    }
}
