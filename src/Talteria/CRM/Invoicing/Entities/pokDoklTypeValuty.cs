/*
 * Currency block of a pokDokl, shaped like fakturaTypeValuty: a Mena, a SouhrnDPH and a Celkem
 * that is always written.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class pokDoklTypeValuty {
        
        public menaType Mena;
        
        public souhrnDPHType SouhrnDPH;
        
        public decimal Celkem;
    }
}
