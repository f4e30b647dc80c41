/*
 * Limit and Sleva pair with no Specified flags, so both are always written, as 0 when unset.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class slevaType {
        
        public decimal Limit;
        
        public decimal Sleva;
    }
}
