/*
 * Holds the data shapes that a map-reporting web service exchanges, in the form XmlSerializer
 * reads and writes. Each type is bound to one XML namespace, and its public fields become child
 * elements of the same name. Points, bounds, polygons, regions and lines nest inside one another.
 * The XmlInclude attributes let fields and arrays declared with a base type carry the derived
 * zoom-level point or the value and color regions. The classes hold no behavior; the response
 * types pair results with a success or found flag, and GeocoderResponse also carries exception
 * text.
 */
using System.Xml.Serialization;

namespace Talteria.CRM.Dorledex.MapService
{
	/// <summary>
	/// The namespace sets the qualified name of every serialized element, so each type here uses
	/// the same value and changing one alone would split the contract.
	/// </summary>
	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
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

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeocoderResponse
	{
		public bool RequestOK;
		public string XML;
		public GeoPoint[] Points;
		public string ExceptionDetail;
	}

	/// <summary>
	/// Without this include, XmlSerializer rejects a GeoPoint field that holds a GeoPointZoomLevel;
	/// with it, the derived instance is written with an xsi:type marker.
	/// </summary>
	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	[XmlInclude(typeof(GeoPointZoomLevel))]
	public class GeoPoint
	{
		public decimal Longitude;
		public decimal Latitude;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeoPointZoomLevel  : GeoPoint
	{
		public int ZoomLevel;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeoBound
	{
		public GeoPoint NorthEast;
		public GeoPoint SouthWest;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class PolygonInfo
	{
		public long ID;
		public GeoBound Bound;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class PolygonInfoResponse
	{
		public bool AtLeastOneRegionFound;
		public PolygonInfo[] Infos;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class ColorInfo
	{
		public float To;
		public int ColorArgb;
		public float Opacity;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class OutputHtmlFragment
	{
		public string SearchDiv;
		public string MapDiv;
		public string MapScript;
		public string HeaderScripts;
		public string Legend;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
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

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeoLine
	{
		public GeoPoint StartPoint;
		public GeoPoint EndPoint;
		public int Width;
		public int ColorArgb;
		public int Offset;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeoPolygonRefByID
	{
		public long ID;
		public string Description;
		public string HyperLink;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeoPolygon
	{
		/// <summary>
		/// The first attribute names each outer array entry GeoPolyline, and the NestingLevel 1
		/// attribute applies to the inner point entries, so every polyline becomes a GeoPolyline
		/// element listing its points.
		/// </summary>
		[XmlArrayItem("GeoPolyline")]
		[XmlArrayItem(NestingLevel = 1)]
		public GeoPointZoomLevel[][] Polylines;
		public string Name;
		public string Description;
		public string HyperLink;
	}

	/// <summary>
	/// Both region subclasses are included so a GeoRegion field or array can carry either one and
	/// deserialize back to the right type.
	/// </summary>
	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	[XmlInclude(typeof(GeoValueRegion))]
	[XmlInclude(typeof(GeoColorRegion))]
	public class GeoRegion
	{
		public GeoPolygon[] Polygons;
		/// <summary>
		/// Setting IsNullable to false means null entries are not written as nil elements.
		/// </summary>
		[XmlArrayItem(IsNullable=false)]
		public GeoPolygonRefByID[] PolygonIDs;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeoColorRegion : GeoRegion
	{
		public int SerializedFillColor;
		public int SerializedStrokeColor;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeoValueRegion  : GeoRegion
	{
		public decimal Value;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class GeoMultiValuePoint
	{
		public decimal[] Values;
		public decimal Longitude;
		public decimal Latitude;
		public string Name;
		public string Description;
		public string HyperLink;
	}

	[XmlTypeAttribute(Namespace = "http://talteria.example/MapReport/Service.asmx")]
	public class LegendDescription
	{
		public int Color;
		public string Title;
		public string UnitName;
	}
}
