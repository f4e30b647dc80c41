/*
 * One VyrobniCislo entry in the SeznamVC lists. It has two strings and a date that is written as
 * xs:date only when DatumVyrobSpecified is true.
 */
using System;
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class vyrobniCisloType {
        
        public string VyrobniCis;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatumVyrob;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatumVyrobSpecified;
        
        public string CarovyKod;
    }
}
