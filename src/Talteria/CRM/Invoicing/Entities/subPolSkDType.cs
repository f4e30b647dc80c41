/*
 * Sub-line wrapper holding an always-written MJNaSadu and a nested polSklDoklType Polozka.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class subPolSkDType {
        
        public decimal MJNaSadu;
        
        public polSklDoklType Polozka;
    }
}
