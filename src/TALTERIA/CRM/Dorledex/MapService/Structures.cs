using System;
using System.Xml.Serialization;

namespace TALTERIA.CRM.Dorledex.MapService
{
	# region "Points"
	/// <summary>
	/// Point having estimate and observation values
	/// </summary>
	[XmlType(Namespace = "http://talteria.com/MapReport/Service.asmx")]
	public class GeoValuePoint
	{
		/// <summary>
		/// Longitude coordinate
		/// </summary>
		public decimal Longitude;
		/// <summary>
		/// Latitude coordinate
		/// </summary>
		public decimal Latitude;
		/// <summary>
		/// Estimate value
		/// </summary>
		public decimal Value1;
		/// <summary>
		/// Observation value
		/// </summary>
		public decimal Value2;
		/// <summary>
		/// Name of the point shown in the bubble of the point
		/// </summary>
		public string Name;
		/// <summary>
		/// Description of the point shown in the bubble of the point
		/// </summary>
		public string Description;
		/// <summary>
		/// Hyperlink opened when you click on the bubble
		/// </summary>
		public string HyperLink;
	}

	/// <summary>
	/// Result of a geocoding request. Points holds the candidate coordinates; ExceptionDetail
	/// carries the error text when RequestOK is false.
	/// </summary>
	[XmlType(Namespace = "http://talteria.com/MapReport/Service.asmx")]
	public class GeocoderResponse
	{
		/// <summary>
		/// Indicates if the request was successfull or not
		/// </summary>
		public bool RequestOK;
		/// <summary>
		/// XML string containing detailed places, in case RequestOK is not false
		/// </summary>
		public string XML;
		/// <summary>
		/// Possible coordinates for the request
		/// </summary>
		public GeoPoint[] Points;
		/// <summary>
		/// Exception detail, in case RequestOK is false
		/// </summary>
		public string ExceptionDetail;
	}
	/// <summary>
	/// Point defined by longitude and latitude coordinates
	/// </summary>
	[XmlInclude(typeof(GeoPointZoomLevel))]
	[XmlType(Namespace = "http://talteria.com/MapReport/Service.asmx")]
	public class GeoPoint
	{
		/// <summary>
		/// Longitude coordinate
		/// </summary>
		public decimal Longitude;
		/// <summary>
		/// Latitude coordinate
		/// </summary>
		public decimal Latitude;
	}

	/// <summary>
	/// Polyline point having its own zoomLevel
	/// </summary>
	[XmlType(Namespace = "http://talteria.com/MapReport/Service.asmx")]
	public class GeoPointZoomLevel: GeoPoint
	{
		/// <summary>
		/// Minimal map zoomLevel when the point is visible
		/// </summary>
		public int ZoomLevel;
	}
	#endregion

	#region "Regions"
	/// <summary>
	/// Rectangular region defined by GeoBounds
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class GeoBound
	{
		/// <summary>
		/// Top right corner
		/// </summary> 
		public GeoPoint NorthEast;
		/// <summary>
		/// Bottom left corner
		/// </summary>
		public GeoPoint SouthWest;
	}


	/// <summary>
	/// Identifies a stored polygon by its ID, together with the rectangle that bounds it.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class PolygonInfo
	{
		/// <summary>
		/// ID of polygon
		/// </summary> 
		public long ID;
		/// <summary>
		/// Min and max points for the polygon
		/// </summary>
		public GeoBound Bound;
	}

	/// <summary>
	/// Reply to a polygon lookup. Infos lists one entry for each polygon that was found.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class PolygonInfoResponse
	{
		/// <summary>
		/// False when the lookup matched no region at all.
		/// </summary>
		public bool AtLeastOneRegionFound;
		public PolygonInfo[] Infos;
	}
	#endregion

	#region "LegendGraph"
	/// <summary>
	/// Enables to define legend graph parameters
	/// </summary>
	/// <remarks>
	/// Legend graph: for each part of a polygon or region, you can
	/// define a color and opacity. Color of parts is defined by
	/// drawing the union of all parts over another from lower to 
	/// higher values defined at parts' To properties
	/// </remarks>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class ColorInfo
	{
		/// <summary>
		/// Upper limit of the values when drawing color
		/// </summary>
		public float To;
		/// <summary>
		/// Color of that part of the legend graph expressing with and alpha channel. you can use System.Drawing.Color.ToArgb  for creating a color, e.g. System.Drawing.Color.Red.ToArgb()
		/// </summary>
		public int ColorArgb;
		/// <summary>
		/// Opacity of the region or point. One for completely visible, zero for completely invisible 
		/// </summary>
		public float Opacity;
	}
	#endregion

	/// <summary>
	/// Empty type declared under the service's XML namespace. It deliberately hides System.TimeSpan
	/// inside this namespace, so an unqualified TimeSpan here means this class.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class TimeSpan
	{
	}

	/// <summary>
	/// Enables to define titles of the graphs
	/// </summary>
	/// <remarks>
	/// This enum is used by other enumes. Its elements may not be chosen individually
	/// </remarks>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum TitleType
	{
		/// <summary>
		/// Does not display titles
		/// </summary>
		None,
		/// <summary>
		/// Displays the values of the graphs in their titles
		/// </summary>
		ShowValue,
		/// <summary>
		/// Displays the names of the graphs in their titles
		/// </summary>
		ShowName
	}

	/// <summary>
	/// Enables to define titles of the graphs
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum GraphTitleType
	{
		/// <summary>
		/// Does not display titles
		/// </summary>
		None,
		/// <summary>
		/// Displays the maximum values of the graphs in their titles
		/// </summary>
		ShowMaxValue,
		/// <summary>
		/// Displays the first values of the graphs in their titles
		/// </summary>
		ShowFirstValue,
		/// <summary>
		/// Displays the names of the graphs in their titles
		/// </summary>
		ShowName
	}

	/// <summary>
	/// Enumerators of the available coordinate types
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum CoordinateTypes
	{
		/// <summary>
		/// Decimal WGS'84 type
		/// </summary>
		WGS1984_d = 0,
		/// <summary>
		/// Degrees and decimal minutes WGS'84 type
		/// </summary>
		WGS1984_Dm,
		/// <summary>
		/// Degrees, minutes and seconds WGS'84 type
		/// </summary>
		WGS1984_DMs
	}

	/// <summary>
	/// Dynamic behaviors of the points
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum DynamicBehavior
	{
		/// <summary>
		/// Point does not have any dynamic behavior, just a marker to be seen
		/// </summary>
		None,
		/// <summary>
		/// Bubble of the point is displayed when the mouse is on the point
		/// </summary>
		ShowBubbleOnMouseOver,
		/// <summary>
		/// Bubble is displayed when the user clicks on the point
		/// </summary>
		ShowBubbleOnClick,
		/// <summary>
		/// Bubble is displayed when the mouse goes over the point. Clicking the point redirects the browser to the URL of the point
		/// </summary>
		ShowBubbleOnMouseOverAndRedirectOnClick,
		/// <summary>
		/// When the user clicks the point, browser is redirected to the URL
		/// </summary>
		RedirectOnClick
	}


	/// <summary>
	/// Enables to define inactive text messages
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum InactiveTextHorizontalAlign
	{
		/// <summary>
		/// Horizontally aligns the message text to left
		/// </summary>
		Left,
		/// <summary>
		/// Horizontally aligns the message text to center
		/// </summary>
		Center,
		/// <summary>
		/// Horizontally aligns the message text to right
		/// </summary>
		Right
	}

	/// <summary>
	/// Enables to define inactive text messages
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum InactiveTextVerticalAlign
	{
		/// <summary>
		/// Vertically aligns the message text to top
		/// </summary>
		Top,
		/// <summary>
		/// Vertically aligns the message text to middle
		/// </summary>
		Center,
		/// <summary>
		/// Vertically aligns the message text to bottom
		/// </summary>
		Bottom
	}
	/// <summary>
	/// Dynamic behaviors of the polygons
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum PolygonBubbleType
	{
		/// <summary>
		/// Polygon does not have any bubble, just a region to be shown
		/// </summary>
		None,
		/// <summary>
		/// Name of polygon is displayed when the mouse is on a part of the polygon, else the bubble is hidden
		/// </summary>
		Name,
		/// <summary>
		/// Description of the polygon is displayed when the mouse is on a part of the polygon, else the bubble is hidden
		/// </summary>
		Description
	}

	/// <summary>
	/// Dynamic behaviors of the polygons
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum PolygonDynamicBehavior
	{
		/// <summary>
		/// Polygon does not have any dynamic behavior, just a region to be emphasized
		/// </summary>
		None,
		/// <summary>
		/// Bubble of the polygon is displayed when the user clicks a region of the polygon
		/// </summary>
		ShowBubbleOnClick,
		/// <summary>
		/// When the user clicks a region of the polygon, browser is redirected to associated URL
		/// </summary>
		RedirectOnClick
	}

	/// <summary>
	/// HTML and script pieces returned by the service, which the page places into its own markup.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class OutputHtmlFragment
	{
		public string SearchDiv;
		public string MapDiv;
		public string MapScript;
		public string HeaderScripts;
		public string Legend;
		/// <summary>
		/// The XmlSerializer needs a public parameterless constructor to create this type while
		/// deserializing.
		/// </summary>
		public OutputHtmlFragment()
		{}
	}
	/// <summary>
	/// Map rendering options sent to the service. MapProxyUrl is where the generated map script
	/// sends its later requests.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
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

	/// <summary>
	/// Sorting types for points and graphs
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public enum SortType
	{
		/// <summary>
		/// Entities will be placed to graph according to their inner order
		/// </summary>
		None,
		/// <summary>
		/// Entities wiil be placed to graph in ascending order of their values (first observation value followed by estimate value in Estimate&amp;Observarion type of graphs. smallest to highest)
		/// </summary>
		Ascend,
		/// <summary>
		/// Entities wiil be placed to graph in descending order of their values (first observation value followed by estimate value in Estimate&amp;Observarion type of graphs. highest to smallest)
		/// </summary>
		Descend
	}
	/// <summary>
	/// Straight segment between two points. ColorArgb uses the same ARGB int form as
	/// ColorInfo.ColorArgb.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class GeoLine
	{
		public GeoPoint StartPoint;
		public GeoPoint EndPoint;
		public int Width;
		public int ColorArgb;
		public int Offset;
	}

	/// <summary>
	/// Refers to a polygon the service already stores, by its ID, instead of sending its outline.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class GeoPolygonRefByID
	{
		public long ID;
		public string Description;
		public string HyperLink;
	}

	/// <summary>
	/// Polygon given by its own outlines. Each inner array is one polyline, and every point carries
	/// the minimal zoom level at which it is shown.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class GeoPolygon
	{
		/// <summary>
		/// NestingLevel=1 applies to the inner arrays. Their items are written as GeoPointZoomLevel
		/// elements, and the outer items as GeoPolyline.
		/// </summary>
		[XmlArrayItem(NestingLevel=1)]
		[XmlArrayItem("GeoPolyline")]
		public GeoPointZoomLevel[][] Polylines;
		public string Name;
		public string Description;
		public string HyperLink;
	}

	/// <summary>
	/// XmlInclude lets the serializer write and read the derived region types wherever a GeoRegion
	/// is declared. A new subclass must also be listed here.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	[XmlInclude(typeof(GeoColorRegion))]
	[XmlInclude(typeof(GeoValueRegion))]
	public class GeoRegion
	{
		/// <summary>
		/// A region can be built from inline polygons, from stored polygon IDs, or from both.
		/// </summary>
		public GeoPolygon[] Polygons;
		/// <summary>
		/// IsNullable=false means null entries are left out of the XML instead of being written as
		/// nil elements.
		/// </summary>
		[XmlArrayItem(IsNullable=false)]
		public GeoPolygonRefByID[] PolygonIDs;
	}

	/// <summary>
	/// Region drawn with fixed fill and stroke colors, given as ARGB ints.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class GeoColorRegion : GeoRegion
	{
		public int SerializedFillColor;
		public int SerializedStrokeColor;
	}

	/// <summary>
	/// Region colored by its value, presumably through the ColorInfo legend ranges.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class GeoValueRegion : GeoRegion
	{
		public decimal Value;
	}

	/// <summary>
	/// Point carrying several values, for graphs with more than the estimate and observation pair.
	/// </summary>
	[XmlType( Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class GeoMultiValuePoint
	{
		public decimal[] Values;
		public decimal Longitude;
		public decimal Latitude;
		public string Name;
		public string Description;
		public string HyperLink;
	}

	/// <summary>
	/// One legend entry: the color as an ARGB int, its title, and the unit name.
	/// </summary>
	[XmlType(Namespace="http://talteria.com/MapReport/Service.asmx")]
	public class LegendDescription
	{
		public int Color;
		public string Title;
		public string UnitName;
	}
}
