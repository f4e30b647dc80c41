/*
 * Summary of five optional decimals, three Zaklad amounts and two DPH amounts. It is shared by
 * fakturaType, pokDoklType and their Valuty blocks. Each value is written only when its own
 * Specified flag is true, so a real 0 and a missing amount stay distinct. The attributes are fully
 * qualified, so no using directive is needed.
 */
namespace Talteria.CRM.Invoicing.Entities
{
    public class souhrnDPHType {
        
        public decimal Zaklad0;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Zaklad0Specified;
        
        public decimal Zaklad5;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Zaklad5Specified;
        
        public decimal Zaklad22;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Zaklad22Specified;
        
        public decimal DPH5;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DPH5Specified;
        
        public decimal DPH22;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DPH22Specified;
    }
}
