/*
 * Makes the WWW constructors public, either copying another web address or taking a URL string.
 */
namespace Ixleria.Torlafen.Contacts.PublicEntities
{
    /// <summary>
    /// Summary description for NewWWW.
    /// </summary>
    public class NewWWW : WWW, INewWWW
    {
        public NewWWW(IWWW sourceWWW)
            :base(sourceWWW)
            {}

        public NewWWW(string url)
            :base(url)
        {}
    }
}
