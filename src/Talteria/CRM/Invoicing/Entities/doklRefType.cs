/*
 * Two-string reference used by uhradaType. DruhDokladu is typed as xs:NMTOKEN, so it is expected
 * to be a single token with no spaces.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class doklRefType {
        
        public string CisloDokladu;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="NMTOKEN")]
        public string DruhDokladu;
    }
}
