/*
 * Currency descriptor with a Kod, an optional Kurs and a Mnozstvi.
 */
using System.Xml.Serialization;
using System.ComponentModel;

namespace Talteria.CRM.Invoicing.Entities
{
    public class menaType {
        
        public string Kod;
        
        public decimal Kurs;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KursSpecified;
        
        /// <summary>
        /// Starts at 1 and carries DefaultValue 1, so the serializer omits the element when it
        /// equals 1, and a missing element leaves it at 1.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "1")]
        public decimal Mnozstvi = 1M;
    }
}
