/*
 * Eight account strings used as the UcPohybM, UcPohybZ and UcPohybV sets in skladType and
 * skupinaZasobType; each string is omitted when null.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class uctyPohybuType {
        
        public string UcProdejk;
        
        public string UcPrijemk;
        
        public string UcVydejky;
        
        public string UcVyrobky;
        
        public string UcVDodLst;
        
        public string UcPDodLst;
        
        public string UcManko;
        
        public string UcPreb;
    }
}
