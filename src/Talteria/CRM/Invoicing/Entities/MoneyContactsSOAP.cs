/*
 * Enumerations whose members XmlSerializer writes and reads as fixed XML text. By default a member
 * is written under its own name, so renaming one changes the produced XML and stops older
 * documents from being read. Where the wanted text is not a valid identifier, XmlEnumAttribute
 * supplies it, as in zakazkaTypeTypZak, whose members map to longer strings with a dash and
 * spaces. ItemChoiceType is excluded from exported schemas by IncludeInSchema=false, so it exists
 * only as a runtime value and never appears as a schema type.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Invoicing.Entities {
    /// <summary>
    /// Members are written as the single letters V, K, C and S. If the XML holds text that matches
    /// none of them, XmlSerializer throws an InvalidOperationException, so adding or removing a
    /// member changes which inputs are accepted.
    /// </summary>
    public enum zasobaTypePCVypPrCeny {
        
        /// <remarks/>
        V,
        
        /// <remarks/>
        K,
        
        /// <remarks/>
        C,
        
        /// <remarks/>
        S,
    }
    
    /// <remarks/>
    public enum zasobaTypePCZpusobZao {
        
        /// <remarks/>
        H,
        
        /// <remarks/>
        D,
        
        /// <remarks/>
        M,
    }
    
    /// <remarks/>
    public enum fakturaTypeDruh {
        
        /// <remarks/>
        N,
        
        /// <remarks/>
        Z,
        
        /// <remarks/>
        P,
        
        /// <remarks/>
        L,
    }
    
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(IncludeInSchema=false)]
    public enum ItemChoiceType {
        
        /// <remarks/>
        Sklad,
        
        /// <remarks/>
        NesklPolozka,
        
        /// <remarks/>
        KodStatuPuv,
        
        /// <remarks/>
        KmKarta,
        
        /// <remarks/>
        Hmotnost,
        
        /// <remarks/>
        SkladID,
        
        /// <remarks/>
        TypTransakce,
    }
    
    /// <remarks/>
    public enum seznamTypeAction {
        
        /// <remarks/>
        Append,
        
        /// <remarks/>
        Update,
        
        /// <remarks/>
        Delete,
    }
    
    /// <remarks/>
    public enum zakazkaTypeDruhZak {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("")]
        Item,
    }
    
    /// <remarks/>
    public enum zakazkaTypeTypZak {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("V - výrobní zakázka")]
        Vvýrobnízakázka,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("O - obchodní zakázka")]
        Oobchodnízakázka,
    }
    
    /// <remarks/>
    public enum kmKartaTypeTypKarty {
        
        /// <remarks/>
        jednoducha,
        
        /// <remarks/>
        sluzba,
        
        /// <remarks/>
        sada,
        
        /// <remarks/>
        komplet,
        
        /// <remarks/>
        vyrobek,
    }
    
    /// <remarks/>
    public enum kmKartaTypeTypZarDoby {
        
        /// <remarks/>
        N,
        
        /// <remarks/>
        D,
        
        /// <remarks/>
        M,
        
        /// <remarks/>
        R,
        
        /// <remarks/>
        S,
    }
    
    /// <remarks/>
    public enum kmKartaTypeZpusobZao {
        
        /// <remarks/>
        H,
        
        /// <remarks/>
        D,
        
        /// <remarks/>
        M,
    }
    
    /// <remarks/>
    public enum kmKartaTypeDruh_zas {
        
        /// <remarks/>
        M,
        
        /// <remarks/>
        Z,
        
        /// <remarks/>
        V,
        
        /// <remarks/>
        O,
    }
}
