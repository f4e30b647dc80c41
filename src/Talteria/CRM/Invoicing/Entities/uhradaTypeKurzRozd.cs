/*
 * Holds a Typ string, a Preceneni bool that is always written, and a Castka typed as object.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class uhradaTypeKurzRozd {
        
        public string Typ;
        
        public bool Preceneni;
        
        public object Castka;
    }
}
