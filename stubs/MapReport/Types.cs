// Part of the map-report server stand-in: the types of its SOAP interface as the portal's client
// (TALTERIA.CRM.Dorledex.MapService) sends and reads them, XML namespace http://talteria.com/MapReport/Service.asmx.
using System.Xml.Serialization;

namespace MapReport
{
	/// <summary>
	/// Declares the data exchanged over the map-report SOAP interface as enums and classes with
	/// public fields. Every type after Ns carries XmlType with the namespace held in Ns.Uri.
	/// XmlInclude on GeoPoint and GeoRegion lets XmlSerializer accept their listed subclasses
	/// wherever the base type is declared, marking each one with xsi:type.
	/// </summary>
	public class Ns
	{
		public const string Uri = "http://talteria.com/MapReport/Service.asmx";
	}

	[XmlType(Namespace = Ns.Uri)]
	public enum TitleType { None, ShowValue, ShowName }

	[XmlType(Namespace = Ns.Uri)]
	public enum DynamicBehavior { None, ShowBubbleOnMouseOver, ShowBubbleOnClick, ShowBubbleOnMouseOverAndRedirectOnClick, RedirectOnClick }

	[XmlType(Namespace = Ns.Uri)]
	public enum InactiveTextHorizontalAlign { Left, Center, Right }

	[XmlType(Namespace = Ns.Uri)]
	public enum InactiveTextVerticalAlign { Top, Center, Bottom }

	[XmlType(Namespace = Ns.Uri)]
	public enum PolygonBubbleType { None, Name, Description }

	[XmlType(Namespace = Ns.Uri)]
	public enum PolygonDynamicBehavior { None, ShowBubbleOnClick, RedirectOnClick }

	[XmlType(Namespace = Ns.Uri)]
	public class GeoValuePoint
	{
		public decimal Longitude;
		public decimal Latitude;
		public decimal Value1;
		public decimal Value2;
		public string Name;
		public string Description;
		public string HyperLink;
	}

	[XmlType(Namespace = Ns.Uri)]
	[XmlInclude(typeof(GeoPointZoomLevel))]
	public class GeoPoint
	{
		public decimal Longitude;
		public decimal Latitude;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class GeoPointZoomLevel : GeoPoint
	{
		public int ZoomLevel;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class GeoBound
	{
		public GeoPoint NorthEast;
		public GeoPoint SouthWest;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class PolygonInfo
	{
		public long ID;
		public GeoBound Bound;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class OutputHtmlFragment
	{
		public string SearchDiv;
		public string MapDiv;
		public string MapScript;
		public string HeaderScripts;
		public string Legend;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class HtmlOutputSettings
	{
		public int MapWidth;
		public int MapHeight;
		public decimal CentralLatitude;
		public decimal CentralLongitude;
		public int Zoom;
		public string GoogleAPIKey;
		public int LCID;
		public string MapProxyUrl;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class GeoLine
	{
		public GeoPoint StartPoint;
		public GeoPoint EndPoint;
		public int Width;
		public int ColorArgb;
		public int Offset;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class GeoPolygonRefByID
	{
		public long ID;
		public string Description;
		public string HyperLink;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class GeoPolygon
	{
		public string Name;
		public string Description;
		public string HyperLink;
	}

	[XmlType(Namespace = Ns.Uri)]
	[XmlInclude(typeof(GeoColorRegion))]
	[XmlInclude(typeof(GeoValueRegion))]
	public class GeoRegion
	{
		public GeoPolygon[] Polygons;
		public GeoPolygonRefByID[] PolygonIDs;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class GeoColorRegion : GeoRegion
	{
		public int SerializedFillColor;
		public int SerializedStrokeColor;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class GeoValueRegion : GeoRegion
	{
		public decimal Value;
	}

	[XmlType(Namespace = Ns.Uri)]
	public class LegendDescription
	{
		public int Color;
		public string Title;
		public string UnitName;
	}
}
