/*
 * Six enumerations of map report options (sorting, titles, inactive text alignment, polygon
 * bubbles, click behavior), each tagged with XmlTypeAttribute so XmlSerializer writes them by
 * member name under the service's XML namespace.
 */
namespace Talteria.CRM.Dorledex.MapService
{

    [System.Xml.Serialization.XmlTypeAttribute( Namespace="http://talteria.com/MapReport/Service.asmx" )]
    public enum SortType
    {
        /// <summary>
        /// None comes first, so it has value 0 and is what an unset SortType holds.
        /// </summary>
        None,
        Ascend,
        Descend
    }

    [System.Xml.Serialization.XmlTypeAttribute( Namespace="http://talteria.com/MapReport/Service.asmx" )]
    public enum TitleType
    {
        None,
        ShowValue,
        ShowName
    }

    [System.Xml.Serialization.XmlTypeAttribute( Namespace="http://talteria.com/MapReport/Service.asmx" )]
    public enum InactiveTextVerticalAlign
    {
        /// <summary>
        /// Top, not Center, is the zero default here.
        /// </summary>
        Top,
        Center,
        Bottom
    }

    [System.Xml.Serialization.XmlTypeAttribute( Namespace="http://talteria.com/MapReport/Service.asmx" )]
    public enum InactiveTextHorizontalAlign
    {
        Left,
        Center,
        Right
    }

    [System.Xml.Serialization.XmlTypeAttribute( Namespace="http://talteria.com/MapReport/Service.asmx" )]
    public enum PolygonBubbleType
    {
        None,
        Name,
        Description
    }

    [System.Xml.Serialization.XmlTypeAttribute( Namespace="http://talteria.com/MapReport/Service.asmx" )]
    public enum PolygonDynamicBehavior
    {
        /// <summary>
        /// None is the zero default, so polygons get no click action unless one is set.
        /// </summary>
        None,
        ShowBubbleOnClick,
        RedirectOnClick
    }

}
