/*
 * A Mena plus a Castka that is always written; a separate type shaped like uhradaTypeValutyHraz.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class uhradaTypeValutyUhr {
        
        public menaType Mena;
        
        public decimal Castka;
    }
}
