/*
 * Enumerations exchanged with a map reporting web service, each tagged with the service's XML
 * namespace so XmlSerializer matches them. Values serialize by member name, so renaming a member
 * changes the serialized form.
 */
namespace Talteria.CRM.Dorledex.MapService
{
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://talteria.com/MapReport/Service.asmx")]
  public enum CoordinateTypes
  {
    WGS1984_d = 0,
    WGS1984_Dm = 1,
    WGS1984_DMs = 2
  }

  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://talteria.com/MapReport/Service.asmx")]
  public enum DynamicBehavior
  {
    None = 0,
    ShowBubbleOnMouseOver = 1,
    ShowBubbleOnClick = 2,
    ShowBubbleOnMouseOverAndRedirectOnClick = 3,
    RedirectOnClick = 4
  }

  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://talteria.com/MapReport/Service.asmx")]
  public enum GraphTitleType
  {
    None = 0,
    ShowMaxValue = 1,
    ShowFirstValue = 2,
    ShowName = 3
  }
}
