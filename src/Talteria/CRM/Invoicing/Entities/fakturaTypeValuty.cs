/*
 * Currency block of a faktura, holding a Mena, a SouhrnDPH summary and a Celkem that is always
 * written.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class fakturaTypeValuty {
        
        public menaType Mena;
        
        public souhrnDPHType SouhrnDPH;
        
        public decimal Celkem;
    }
}
