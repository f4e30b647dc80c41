/*
 * A Mena plus a Castka that is always written; it has the same shape as uhradaTypeValutyUhr.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class uhradaTypeValutyHraz {
        
        public menaType Mena;
        
        public decimal Castka;
    }
}
