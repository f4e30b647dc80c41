/*
 * One Komponenta in a kmKartaType's Slozeni list. It points at a card, a sklad and a skupina, and
 * carries an optional PocMJ and an order number.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class komponentaType {
        
        public decimal PocMJ;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PocMJSpecified;
        
        public kmKartaType KmKarta;
        
        public skladType Sklad;
        
        public skupinaZasobType Skupina;
        
        /// <summary>
        /// Written as an XML attribute on the Komponenta element, not a child element, and only
        /// when poradiSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public decimal poradi;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool poradiSpecified;
    }
}
