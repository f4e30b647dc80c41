/*
 * Enums that XmlSerializer uses to map fixed XML text values to C# members.
 */
namespace Dorledex.MoneyS3.Entities {
    using System.Xml.Serialization;
    
    
    public enum zakazkaTypeTypZak {
        
        /// <summary>
        /// XmlSerializer writes and expects this exact text, so input differing even in spacing or
        /// diacritics fails to deserialize.
        /// </summary>
        [System.Xml.Serialization.XmlEnumAttribute("V - výrobní zakázka")]
        Vvýrobnízakázka,
        
        [System.Xml.Serialization.XmlEnumAttribute("O - obchodní zakázka")]
        Oobchodnízakázka,
    }

    /// <summary>
    /// Without XmlEnumAttribute, each member serializes as its own name, so the XML must hold
    /// exactly these letters.
    /// </summary>
    public enum zasobaTypePCVypPrCeny {
        V,
        K,
        C,
        S,
    }
    
    public enum zasobaTypePCZpusobZao {
        
        H,
        
        D,
        
        M,
    }
}
