/*
 * Non-stock detail for a faktura line, the NesklPolozka choice of polFakturyType.Item. It holds
 * unit, catalog and warranty data, an optional Zaloha flag and an object Protizapis.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class polFakturyTypeNesklPolozka {
        
        public string MJ;
        
        public string Katalog;
        
        public string TypZarDoby;
        
        public decimal ZarDoba;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZarDobaSpecified;
        
        public bool Zaloha;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZalohaSpecified;
        
        public object Protizapis;
    }
}
