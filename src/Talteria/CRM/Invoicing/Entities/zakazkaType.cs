/*
 * Data contract for a zakazka record. It holds name strings, an object Pozn, five optional dates,
 * two enum settings, a numeric StavZak and a Hodnoceni string. Dates use DataType date, so only
 * the calendar day is serialized. Each date, enum and StavZak is written only when its Specified
 * flag is true.
 */
using System;
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities
{
    public class zakazkaType {
        
        public string Zkrat;
        
        public string Nazev;
        
        public object Pozn;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatPlZah;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatPlZahSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatZah;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatZahSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatPlPred;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatPlPredSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DatPred;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DatPredSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ZarukaDo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ZarukaDoSpecified;
        
        public string OdpOs;
        
        /// <summary>
        /// Enums are written by member XML name, and a value outside the defined members makes
        /// serialization throw; TypZak behaves the same way.
        /// </summary>
        public zakazkaTypeDruhZak DruhZak;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DruhZakSpecified;
        
        public zakazkaTypeTypZak TypZak;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypZakSpecified;
        
        /// <summary>
        /// A ushort, so only values from 0 to 65535 fit, and an XML value outside that range makes
        /// deserialization fail.
        /// </summary>
        public ushort StavZak;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StavZakSpecified;
        
        public string Hodnoceni;
    }
}
