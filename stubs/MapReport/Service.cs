// Stand-in for the outside map-report server that the portal's map reports call (SOAP 1.1, document/literal,
// namespace http://talteria.com/MapReport/Service.asmx), written from the portal's client and its callers. It keeps
// each rendering context the portal opens, takes the regions (by the polygon ids of Polygons.txt), points, lines,
// colours and legends sent into it, and draws the map picture from them with System.Drawing: Map.ashx?ctx=<id>
// answers the PNG, which the portal's MapProxy.aspx hands on. The HTML fragment it renders shows that picture with
// an image map whose areas open the regions' and points' bubbles or links. No background map tiles are drawn.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Globalization;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Services;

namespace MapReport
{
	// A figure of the picture: a polygon, a circle or a line, in map coordinates (latitude, longitude).
	internal class Figure
	{
		public double[] Lat, Lon;
		public Color Fill = Color.Empty, Stroke = Color.Empty;
		public float StrokeWidth = 1, Radius;
		public string Title, Description, Link;
		public bool Bubble;
	}

	internal class RenderingContext
	{
		public readonly ArrayList Figures = new ArrayList();
		public readonly ArrayList Legends = new ArrayList();
		public PolygonBubbleType RegionBubble = PolygonBubbleType.Description;
		public PolygonDynamicBehavior RegionBehavior = PolygonDynamicBehavior.ShowBubbleOnClick;
		public int Categories = 5, MinSize = 5, MaxSize = 20;
		public float Opacity = 0.5f;
		public LegendDescription RegionLegend;
		// where the picture lies: its north-west corner, zoom and size
		public double North, West;
		public int Zoom = 7, Width = 650, Height = 400;
		public DateTime Expires = DateTime.Now.AddHours(1);
	}

	[WebService(Namespace = Ns.Uri)]
	public class Service : WebService
	{
		private static readonly Hashtable contexts = new Hashtable();
		private static Hashtable polygons;

		internal static RenderingContext Find(Guid id)
		{
			lock (contexts)
			{
				RenderingContext context = (RenderingContext)contexts[id];
				if (context == null || context.Expires < DateTime.Now)
					throw new ArgumentException("No rendering context " + id);
				return context;
			}
		}

		private static Guid Add(RenderingContext context)
		{
			Guid id = Guid.NewGuid();
			lock (contexts)
			{
				foreach (Guid old in new ArrayList(contexts.Keys))
					if (((RenderingContext)contexts[old]).Expires < DateTime.Now)
						contexts.Remove(old);
				contexts[id] = context;
			}
			return id;
		}

		// id -> double[][] { latitudes, longitudes } of the regions in Polygons.txt
		private static Hashtable Polygons
		{
			get
			{
				if (polygons != null)
					return polygons;
				Hashtable read = new Hashtable();
				foreach (string line in File.ReadAllLines(Path.Combine(HttpRuntime.AppDomainAppPath, "Polygons.txt")))
				{
					if (line.StartsWith("#") || line.Trim().Length == 0)
						continue;
					string[] parts = line.Split(';');
					string[] corners = parts[2].Split(' ');
					double[][] shape = new double[][] { new double[corners.Length], new double[corners.Length] };
					for (int i = 0; i < corners.Length; i++)
					{
						string[] latLon = corners[i].Split(',');
						shape[0][i] = double.Parse(latLon[0], CultureInfo.InvariantCulture);
						shape[1][i] = double.Parse(latLon[1], CultureInfo.InvariantCulture);
					}
					read[long.Parse(parts[0])] = shape;
				}
				return polygons = read;
			}
		}

		private static Figure Polygon(long id)
		{
			double[][] shape = (double[][])Polygons[id];
			if (shape == null)
				return null;
			Figure figure = new Figure();
			figure.Lat = shape[0];
			figure.Lon = shape[1];
			return figure;
		}

		private static Figure Point(decimal latitude, decimal longitude)
		{
			Figure figure = new Figure();
			figure.Lat = new double[] { (double)latitude };
			figure.Lon = new double[] { (double)longitude };
			return figure;
		}

		private static GeoBound Bound(double[][] shape)
		{
			GeoBound bound = new GeoBound();
			bound.NorthEast = new GeoPoint();
			bound.SouthWest = new GeoPoint();
			bound.NorthEast.Latitude = bound.NorthEast.Longitude = decimal.MinValue;
			bound.SouthWest.Latitude = bound.SouthWest.Longitude = decimal.MaxValue;
			for (int i = 0; i < shape[0].Length; i++)
			{
				decimal lat = (decimal)shape[0][i], lon = (decimal)shape[1][i];
				bound.NorthEast.Latitude = Math.Max(bound.NorthEast.Latitude, lat);
				bound.NorthEast.Longitude = Math.Max(bound.NorthEast.Longitude, lon);
				bound.SouthWest.Latitude = Math.Min(bound.SouthWest.Latitude, lat);
				bound.SouthWest.Longitude = Math.Min(bound.SouthWest.Longitude, lon);
			}
			return bound;
		}

		private static ArrayList Ids(long[] ids)
		{
			ArrayList list = new ArrayList();
			if (ids == null || ids.Length == 0)
				list.AddRange(Polygons.Keys);
			else
				foreach (long id in ids)
					if (Polygons.ContainsKey(id))
						list.Add(id);
			list.Sort();
			return list;
		}

		[WebMethod]
		public Guid CreateRenderingContext()
		{
			return Add(new RenderingContext());
		}

		[WebMethod]
		public string GetHandlerUrl()
		{
			return new Uri(Context.Request.Url, "Map.ashx").AbsoluteUri;
		}

		[WebMethod]
		public void SetValueIndicatorSize(Guid contextId, int minSize, int maxSixe)
		{
			RenderingContext context = Find(contextId);
			context.MinSize = minSize;
			context.MaxSize = maxSixe;
		}

		[WebMethod]
		public void SetRegionFormat(Guid contextId, PolygonBubbleType bubbleType, PolygonDynamicBehavior behavior, int categoriesCount, float opacity, LegendDescription description)
		{
			RenderingContext context = Find(contextId);
			context.RegionBubble = bubbleType;
			context.RegionBehavior = behavior;
			context.Categories = Math.Max(1, categoriesCount);
			context.Opacity = opacity;
			context.RegionLegend = description;
		}

		// Regions by value: the values split into the format's categories, each a deeper shade of the legend's colour.
		[WebMethod]
		public void AddRegions(Guid contextId, GeoValueRegion[] regions)
		{
			RenderingContext context = Find(contextId);
			if (regions == null || regions.Length == 0)
				return;
			decimal min = decimal.MaxValue, max = decimal.MinValue;
			foreach (GeoValueRegion region in regions)
			{
				min = Math.Min(min, region.Value);
				max = Math.Max(max, region.Value);
			}
			Color color = Color.FromArgb(context.RegionLegend == null ? Color.Red.ToArgb() : context.RegionLegend.Color);
			foreach (GeoValueRegion region in regions)
			{
				int category = max == min ? context.Categories - 1 : (int)Math.Min(context.Categories - 1, (region.Value - min) * context.Categories / (max - min));
				AddPolygons(context, region, Color.FromArgb((int)(255 * context.Opacity * (category + 1) / context.Categories), color), color, context.RegionBubble, context.RegionBehavior);
			}
			StringBuilder legend = new StringBuilder("<table class=\"Normal\">");
			if (context.RegionLegend != null)
				legend.AppendFormat("<tr><td colspan=\"2\"><b>{0}</b></td></tr>", HttpUtility.HtmlEncode(context.RegionLegend.Title));
			for (int category = 0; category < context.Categories; category++)
			{
				decimal from = min + (max - min) * category / context.Categories, to = min + (max - min) * (category + 1) / context.Categories;
				legend.AppendFormat("<tr><td style=\"width:20px;background-color:{0}\">&nbsp;</td><td>{1:0.##} - {2:0.##} {3}</td></tr>",
					Html(Color.FromArgb((int)(255 * context.Opacity * (category + 1) / context.Categories), color)), from, to,
					context.RegionLegend == null ? "" : HttpUtility.HtmlEncode(context.RegionLegend.UnitName));
			}
			context.Legends.Add(legend.Append("</table>").ToString());
		}

		[WebMethod]
		public void AddFixColorRegionIds(Guid contextId, PolygonBubbleType bubbleType, PolygonDynamicBehavior behavior, GeoColorRegion[] regions)
		{
			RenderingContext context = Find(contextId);
			if (regions != null)
				foreach (GeoColorRegion region in regions)
					AddPolygons(context, region, Color.FromArgb(region.SerializedFillColor), Color.FromArgb(region.SerializedStrokeColor), bubbleType, behavior);
		}

		private static void AddPolygons(RenderingContext context, GeoRegion region, Color fill, Color stroke, PolygonBubbleType bubble, PolygonDynamicBehavior behavior)
		{
			if (region.PolygonIDs == null)
				return;
			foreach (GeoPolygonRefByID reference in region.PolygonIDs)
			{
				Figure figure = Polygon(reference.ID);
				if (figure == null)
					continue;
				figure.Fill = fill;
				figure.Stroke = stroke;
				figure.Description = bubble == PolygonBubbleType.None ? null : reference.Description;
				figure.Bubble = behavior == PolygonDynamicBehavior.ShowBubbleOnClick;
				figure.Link = behavior == PolygonDynamicBehavior.RedirectOnClick ? reference.HyperLink : null;
				context.Figures.Add(figure);
			}
		}

		// Circles sized by Value1 between the context's minimum and maximum size.
		[WebMethod]
		public void AddValueIndicators(Guid contextId, TitleType titleType, DynamicBehavior dynamicBehavior, string valueFormatString, string hyperLinkFormatString, int color, GeoValuePoint[] points)
		{
			RenderingContext context = Find(contextId);
			if (points == null)
				return;
			decimal max = 0;
			foreach (GeoValuePoint point in points)
				max = Math.Max(max, Math.Abs(point.Value1));
			foreach (GeoValuePoint point in points)
			{
				Figure figure = Point(point.Latitude, point.Longitude);
				figure.Radius = max == 0 ? context.MinSize : context.MinSize + (float)(Math.Abs(point.Value1) / max) * (context.MaxSize - context.MinSize);
				figure.Fill = Color.FromArgb(128, Color.FromArgb(color));
				figure.Stroke = Color.FromArgb(color);
				if (titleType == TitleType.ShowValue)
					figure.Title = string.Format(valueFormatString == null ? "{0}" : valueFormatString, point.Value1);
				else if (titleType == TitleType.ShowName)
					figure.Title = point.Name;
				Behave(figure, dynamicBehavior, point.Description, point.HyperLink != null || hyperLinkFormatString == null ? point.HyperLink : string.Format(hyperLinkFormatString, point.Name));
				context.Figures.Add(figure);
			}
		}

		private static void Behave(Figure figure, DynamicBehavior behavior, string description, string link)
		{
			if (behavior == DynamicBehavior.None)
				return;
			figure.Description = description;
			figure.Bubble = behavior != DynamicBehavior.RedirectOnClick;
			if (behavior == DynamicBehavior.RedirectOnClick || behavior == DynamicBehavior.ShowBubbleOnMouseOverAndRedirectOnClick)
				figure.Link = link;
		}

		// Two circles a point, Value1 and Value2, each in the colour of its legend, sized in categories up to radius.
		[WebMethod]
		public void SetDynamicValueIndicators(Guid contextId, int radius, int categoriesCount, LegendDescription[] descriptions, GeoValuePoint[] points)
		{
			RenderingContext context = Find(contextId);
			if (points == null || descriptions == null)
				return;
			categoriesCount = Math.Max(1, categoriesCount);
			for (int series = 0; series < 2 && series < descriptions.Length; series++)
			{
				decimal max = 0;
				foreach (GeoValuePoint point in points)
					max = Math.Max(max, Math.Abs(series == 0 ? point.Value1 : point.Value2));
				foreach (GeoValuePoint point in points)
				{
					decimal value = Math.Abs(series == 0 ? point.Value1 : point.Value2);
					int category = max == 0 ? 0 : (int)Math.Ceiling(value * categoriesCount / max);
					Figure figure = Point(point.Latitude, point.Longitude);
					figure.Radius = Math.Max(2, (float)radius * category / categoriesCount) * (series == 0 ? 1 : 0.6f);
					figure.Fill = Color.FromArgb(160, Color.FromArgb(descriptions[series].Color));
					figure.Stroke = Color.FromArgb(descriptions[series].Color);
					Behave(figure, DynamicBehavior.ShowBubbleOnClick, point.Description, null);
					context.Figures.Add(figure);
				}
			}
			StringBuilder legend = new StringBuilder("<table class=\"Normal\">");
			for (int series = 0; series < 2 && series < descriptions.Length; series++)
				legend.AppendFormat("<tr><td style=\"width:20px;background-color:{0}\">&nbsp;</td><td>{1} {2}</td></tr>", Html(Color.FromArgb(descriptions[series].Color)),
					HttpUtility.HtmlEncode(descriptions[series].Title), HttpUtility.HtmlEncode(descriptions[series].UnitName));
			context.Legends.Add(legend.Append("</table>").ToString());
		}

		[WebMethod]
		public void AddLines(Guid contextId, GeoLine[] lines, int offset)
		{
			RenderingContext context = Find(contextId);
			if (lines != null)
				foreach (GeoLine line in lines)
				{
					Figure figure = new Figure();
					figure.Lat = new double[] { (double)line.StartPoint.Latitude, (double)line.EndPoint.Latitude };
					figure.Lon = new double[] { (double)line.StartPoint.Longitude, (double)line.EndPoint.Longitude };
					figure.Stroke = Color.FromArgb(line.ColorArgb == 0 ? Color.Blue.ToArgb() : line.ColorArgb);
					figure.StrokeWidth = Math.Max(1, line.Width);
					context.Figures.Add(figure);
				}
		}

		// The picture through the portal's proxy, its image map and bubbles, and the legends.
		[WebMethod]
		public OutputHtmlFragment RenderHtmlFragment(Guid contextId, HtmlOutputSettings settings)
		{
			RenderingContext context = Find(contextId);
			context.Width = settings.MapWidth;
			context.Height = settings.MapHeight;
			context.Zoom = settings.Zoom;
			double x = X((double)settings.CentralLongitude, settings.Zoom) - settings.MapWidth / 2.0, y = Y((double)settings.CentralLatitude, settings.Zoom) - settings.MapHeight / 2.0;
			context.West = Longitude(x, settings.Zoom);
			context.North = Latitude(y, settings.Zoom);

			string map = "map" + contextId.ToString("N");
			StringBuilder areas = new StringBuilder(), bubbles = new StringBuilder();
			for (int i = context.Figures.Count - 1; i >= 0; i--)
			{
				Figure figure = (Figure)context.Figures[i];
				if (figure.Description == null && figure.Link == null)
					continue;
				Point[] points = Pixels(context, figure);
				StringBuilder coords = new StringBuilder();
				foreach (Point point in points)
					coords.Append(coords.Length == 0 ? "" : ",").Append(point.X).Append(',').Append(point.Y);
				if (points.Length == 1)
					coords.Append(',').Append(Math.Max(3, (int)figure.Radius));
				areas.AppendFormat("<area shape=\"{0}\" coords=\"{1}\" href=\"{2}\"", points.Length == 1 ? "circle" : "poly", coords,
					HttpUtility.HtmlAttributeEncode(figure.Link == null ? "javascript:void(0)" : figure.Link));
				if (figure.Bubble && figure.Description != null)
				{
					areas.AppendFormat(" onclick=\"mapBubble('{0}', {1}); return {2};\"", map, i, figure.Link == null ? "false" : "true");
					bubbles.AppendFormat("{0}[{1}] = {2};\n", map, i, Quote(figure.Description));
				}
				areas.Append(" />");
			}
			OutputHtmlFragment fragment = new OutputHtmlFragment();
			fragment.HeaderScripts = "<script type=\"text/javascript\">var " + map + " = [];\n" + bubbles + "</script>";
			fragment.MapScript = "<script type=\"text/javascript\">\n"
				+ "function mapBubble(map, i) { var b = document.getElementById(map + 'Bubble'); b.innerHTML = window[map][i]; b.style.display = ''; }\n"
				+ "function loadMap() { }\nfunction GUnload() { }\n</script>";
			fragment.MapDiv = string.Format("<div id=\"{0}\" style=\"position:relative;width:{1}px;height:{2}px\"><img src=\"{3}?ctx={4}\" width=\"{1}\" height=\"{2}\" usemap=\"#{0}Areas\" border=\"0\" alt=\"\" />"
				+ "<map name=\"{0}Areas\">{5}</map><div id=\"{0}Bubble\" class=\"Normal\" style=\"display:none;position:absolute;left:10px;top:10px;background:#ffffff;border:1px solid #999999;padding:4px\" onclick=\"this.style.display='none'\"></div></div>",
				map, settings.MapWidth, settings.MapHeight, settings.MapProxyUrl, contextId, areas);
			fragment.Legend = string.Join("", (string[])context.Legends.ToArray(typeof(string)));
			fragment.SearchDiv = "";
			return fragment;
		}

		[WebMethod]
		public Guid CreateInactiveRenderingContext(GeoPoint northWest, int zoomLevel, int width, int height)
		{
			RenderingContext context = new RenderingContext();
			context.North = (double)northWest.Latitude;
			context.West = (double)northWest.Longitude;
			context.Zoom = zoomLevel;
			context.Width = width;
			context.Height = height;
			return Add(context);
		}

		[WebMethod]
		public void AddInactiveRegionIdsOpaque(Guid inactiveContextId, int color, int borderColor, float borderWidth, GeoPolygonRefByID[] polygons)
		{
			RenderingContext context = Find(inactiveContextId);
			if (polygons != null)
				foreach (GeoPolygonRefByID reference in polygons)
				{
					Figure figure = Polygon(reference.ID);
					if (figure == null)
						continue;
					figure.Fill = Color.FromArgb(color);
					figure.Stroke = Color.FromArgb(borderColor);
					figure.StrokeWidth = borderWidth;
					context.Figures.Add(figure);
				}
		}

		[WebMethod]
		public void AddInactiveCircles(Guid inactiveContextId, int color, int[] radius, GeoPoint[] points)
		{
			RenderingContext context = Find(inactiveContextId);
			for (int i = 0; points != null && i < points.Length; i++)
			{
				Figure figure = Point(points[i].Latitude, points[i].Longitude);
				figure.Radius = radius[i];
				figure.Fill = Color.FromArgb(color);
				context.Figures.Add(figure);
			}
		}

		[WebMethod]
		public void AddInactiveLabels(Guid inactiveContextId, int textColor, float emSize, InactiveTextVerticalAlign vAlign, InactiveTextHorizontalAlign hAlign, string[] labels, GeoPoint[] labelsLocation)
		{
			RenderingContext context = Find(inactiveContextId);
			for (int i = 0; labels != null && i < labels.Length; i++)
			{
				Figure figure = Point(labelsLocation[i].Latitude, labelsLocation[i].Longitude);
				figure.Title = labels[i];
				figure.Stroke = Color.FromArgb(textColor);
				figure.StrokeWidth = emSize;
				context.Figures.Add(figure);
			}
		}

		// The picture's address, kept for the given time.
		[WebMethod]
		public string RenderHyperlinkToInactivePicture(Guid inactiveContextId, int hours, int minutes, int seconds)
		{
			Find(inactiveContextId).Expires = DateTime.Now.Add(new System.TimeSpan(hours, minutes, seconds));
			return new Uri(Context.Request.Url, "Map.ashx?ctx=" + inactiveContextId).AbsoluteUri;
		}

		// The regions asked for (all when none is named) with their bounds.
		[WebMethod]
		public PolygonInfo[] GetPolygonInfosById(long[] polygonIds)
		{
			ArrayList infos = new ArrayList();
			foreach (long id in Ids(polygonIds))
			{
				PolygonInfo info = new PolygonInfo();
				info.ID = id;
				info.Bound = Bound((double[][])Polygons[id]);
				infos.Add(info);
			}
			return (PolygonInfo[])infos.ToArray(typeof(PolygonInfo));
		}

		[WebMethod]
		public GeoBound GetRegionsBound(long[] regionIds)
		{
			ArrayList lat = new ArrayList(), lon = new ArrayList();
			foreach (long id in Ids(regionIds))
			{
				double[][] shape = (double[][])Polygons[id];
				lat.AddRange(shape[0]);
				lon.AddRange(shape[1]);
			}
			return Bound(new double[][] { (double[])lat.ToArray(typeof(double)), (double[])lon.ToArray(typeof(double)) });
		}

		// Web Mercator: pixels of the whole world at a zoom, 256 at zoom 0.
		internal static double X(double longitude, int zoom)
		{
			return (longitude + 180) / 360 * 256 * Math.Pow(2, zoom);
		}

		internal static double Y(double latitude, int zoom)
		{
			double phi = latitude * Math.PI / 180;
			return (1 - Math.Log(Math.Tan(phi) + 1 / Math.Cos(phi)) / Math.PI) / 2 * 256 * Math.Pow(2, zoom);
		}

		private static double Longitude(double x, int zoom)
		{
			return x / (256 * Math.Pow(2, zoom)) * 360 - 180;
		}

		private static double Latitude(double y, int zoom)
		{
			double n = Math.PI - 2 * Math.PI * y / (256 * Math.Pow(2, zoom));
			return 180 / Math.PI * Math.Atan(Math.Sinh(n));
		}

		internal static Point[] Pixels(RenderingContext context, Figure figure)
		{
			double left = X(context.West, context.Zoom), top = Y(context.North, context.Zoom);
			Point[] points = new Point[figure.Lat.Length];
			for (int i = 0; i < points.Length; i++)
				points[i] = new Point((int)Math.Round(X(figure.Lon[i], context.Zoom) - left), (int)Math.Round(Y(figure.Lat[i], context.Zoom) - top));
			return points;
		}

		// the colour as it shows on white
		private static string Html(Color color)
		{
			return ColorTranslator.ToHtml(Color.FromArgb(255 - color.A * (255 - color.R) / 255, 255 - color.A * (255 - color.G) / 255, 255 - color.A * (255 - color.B) / 255));
		}

		private static string Quote(string text)
		{
			return "\"" + text.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n").Replace("</", "<\\/") + "\"";
		}
	}

	// Map.ashx?ctx=<id>: the context's picture, a PNG.
	public class MapHandler : IHttpHandler
	{
		public bool IsReusable
		{
			get { return true; }
		}

		public void ProcessRequest(HttpContext http)
		{
			RenderingContext context = Service.Find(new Guid(http.Request.QueryString["ctx"]));
			using (Bitmap picture = new Bitmap(Math.Max(1, context.Width), Math.Max(1, context.Height)))
			{
				using (Graphics g = Graphics.FromImage(picture))
				{
					g.SmoothingMode = SmoothingMode.AntiAlias;
					g.Clear(Color.FromArgb(0xf2, 0xef, 0xe9));
					foreach (Figure figure in context.Figures)
						Draw(g, Service.Pixels(context, figure), figure);
				}
				MemoryStream png = new MemoryStream();
				picture.Save(png, ImageFormat.Png);
				http.Response.ContentType = "image/png";
				http.Response.BinaryWrite(png.ToArray());
			}
		}

		private static void Draw(Graphics g, Point[] points, Figure figure)
		{
			if (figure.Title != null && figure.Radius == 0)
			{
				using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(6, figure.StrokeWidth), GraphicsUnit.Pixel))
				using (Brush brush = new SolidBrush(figure.Stroke))
				{
					SizeF size = g.MeasureString(figure.Title, font);
					g.DrawString(figure.Title, font, brush, points[0].X - size.Width / 2, points[0].Y - size.Height / 2);
				}
				return;
			}
			if (points.Length == 1)
			{
				Rectangle circle = new Rectangle(points[0].X - (int)figure.Radius, points[0].Y - (int)figure.Radius, 2 * (int)figure.Radius, 2 * (int)figure.Radius);
				if (!figure.Fill.IsEmpty)
					using (Brush brush = new SolidBrush(figure.Fill))
						g.FillEllipse(brush, circle);
				if (!figure.Stroke.IsEmpty)
					using (Pen pen = new Pen(figure.Stroke, figure.StrokeWidth))
						g.DrawEllipse(pen, circle);
				if (figure.Title != null)
					using (Font font = new Font(FontFamily.GenericSansSerif, 10, GraphicsUnit.Pixel))
						g.DrawString(figure.Title, font, Brushes.Black, points[0].X + figure.Radius, points[0].Y - 5);
				return;
			}
			if (points.Length == 2)
			{
				using (Pen pen = new Pen(figure.Stroke, figure.StrokeWidth))
					g.DrawLine(pen, points[0], points[1]);
				return;
			}
			if (!figure.Fill.IsEmpty)
				using (Brush brush = new SolidBrush(figure.Fill))
					g.FillPolygon(brush, points);
			if (!figure.Stroke.IsEmpty)
				using (Pen pen = new Pen(figure.Stroke, figure.StrokeWidth))
					g.DrawPolygon(pen, points);
		}
	}
}
