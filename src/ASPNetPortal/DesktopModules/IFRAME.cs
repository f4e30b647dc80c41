/*
 * Shows another resource inside an inline frame, sized and scrolled according to per-module
 * settings. Render writes the base output first. For up-level browsers it then writes a one-cell
 * table holding an IFRAME. The frame's source is either an absolute URL or an application path to
 * a file that exists on the server; otherwise a not-found message is written instead. Other
 * browsers get a notice written straight to the Response.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace ASPNetPortal.DesktopModules
{
	/// <summary>
	///		Desktop module for linking on the another resource.
	/// </summary>
	public abstract class IFRAME : PortalModuleControl			
	{
		/// <summary>
		/// The constructor hooks Page_Init, which registers Page_Load; Page_Load is empty, so these
		/// registrations do not change the output.
		/// </summary>
		public IFRAME()
		{
			Init += new EventHandler(Page_Init);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		private void Page_Init(object sender, EventArgs e) 
		{
			// Register event handlers
			this.Load += new System.EventHandler(this.Page_Load);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			base.Render(writer);

			if (Portal.IsUpLevelBrowser) 
			{
				// An empty or missing source setting falls back to a script URL that does nothing.
				string source = (string)Settings["source"];

				if (source == null || source.Length == 0)
					source = "javascript:void(0);";
					
				// Only the first row of the first table is used; with no rows, no size or
				// scrolling attributes are written.
				DataSet dS = IFRAMESettings;

				DataRow dRow = null;
				if (dS.Tables.Count > 0 && dS.Tables[0].Rows.Count > 0)
					dRow = dS.Tables[0].Rows[0];

                writer.Write("<table cellspacing=\"0\" cellpadding=\"0\" border=\"0\" width=\"100%\">");
				if (source != null && source != "")
				{
					System.Uri URLType = null;

					// Any parse failure is treated as a relative path; an absolute URL is written
					// as its AbsoluteUri.
					try { URLType = new System.Uri(source); }
					catch { URLType = null; }

					bool isFileFound = false;
					if (URLType != null)
					{
						writer.AddAttribute(HtmlTextWriterAttribute.Src, URLType.AbsoluteUri);
						isFileFound = true;
					}
					else
						try
						{
							// A relative source is mapped to a physical path and must exist as a
							// file. The src attribute keeps the path as given, not the mapped one.
							// Mapping errors are reported and shown as not found.
							string sourceAbsolut = Server.MapPath(source);
							if (System.IO.File.Exists(sourceAbsolut)) 
							{
								writer.AddAttribute(HtmlTextWriterAttribute.Src, source);
								isFileFound = true;
							}
							else
								writer.Write("<tr><td><br><span class=NormalRed>File " + source + " not found.<br></td></tr>");
						}
						catch(Exception e) 
						{
							Functions.ShowException("IFRAME.ascx", e);
							
							writer.Write("<tr><td><br><span class=NormalRed>File " + source + " not found.<br></td></tr>");
						}

					if (isFileFound)
					{
						writer.Write("<tr>");
						writer.Write("<td>");

						UnitConverter uc = new UnitConverter();

						if (dRow != null)
						{
							int HeightUnit = Convert.ToInt32(dRow["HeightUnit"]);
							int WidthUnit = Convert.ToInt32(dRow["WidthUnit"]);
							int ScrollOption = Convert.ToInt32(dRow["ScrollOption"]);

							// Unit code 0 means pixels and 1 means percent; any other code writes
							// no attribute. Example: Height 300 with HeightUnit 1 gives a height
							// of 300%.
							if (HeightUnit == 0) 
							{								
								double intHeight = Convert.ToDouble(dRow["Height"]);
								object objectHeight = new Unit(intHeight, UnitType.Pixel);

								writer.AddAttribute(HtmlTextWriterAttribute.Height, uc.ConvertToString(objectHeight));
							}
							else
								if (HeightUnit == 1) 
								{							
									double intHeight = Convert.ToDouble(dRow["Height"]);
									object objectHeight = new Unit(intHeight, UnitType.Percentage);
									
									writer.AddAttribute(HtmlTextWriterAttribute.Height, uc.ConvertToString(objectHeight));
								}

							if (WidthUnit == 0) 
							{								
								double intWidth = Convert.ToDouble(dRow["Width"]);
								object objectWidth = new Unit(intWidth, UnitType.Pixel);
									
								writer.AddAttribute(HtmlTextWriterAttribute.Width, uc.ConvertToString(objectWidth));
							}
							else
								if (WidthUnit == 1) 
								{							
									double intWidth = Convert.ToDouble(dRow["Width"]);
									object objectWidth = new Unit(intWidth, UnitType.Percentage);
									
									writer.AddAttribute(HtmlTextWriterAttribute.Width, uc.ConvertToString(objectWidth));
								}

							// ScrollOption values 0, 1 and 2 map to auto, yes and no; any other
							// value leaves scrolling unset.
							if (ScrollOption == 0)
								writer.AddAttribute("SCROLLING", "auto");
							else 
								if (ScrollOption == 1)
									writer.AddAttribute("SCROLLING", "yes");
								else
									if (ScrollOption == 2)
										writer.AddAttribute("SCROLLING", "no");
						}
						
						// Attributes added before RenderBeginTag, including src and the size
						// values set above, all land on the iframe tag.
						writer.AddAttribute("MARGINWIDTH", "0");
						writer.AddAttribute("MARGINHEIGHT", "0");
						writer.AddAttribute("FRAMEBORDER", "no");
						writer.AddAttribute("name", "iframe");
						writer.RenderBeginTag(HtmlTextWriterTag.Iframe);
						writer.RenderEndTag();
						writer.Write("</td>");	
						writer.Write("</tr>");						
					}
				}
				else
				{
					writer.Write("<tr>");
					writer.Write("<td>");
					Controls.Add(new LiteralControl("<br><span class=NormalRed>File " + source + " not specified.<br>"));
					writer.Write("</td>");	
					writer.Write("</tr>");
				}

                writer.Write("</table>");
			}
			else
				this.Response.Write("<br><span class=\"NormalRed\">This browser doesn't support IFRAMEs. Please, download new version of MS Internet Explorer (v. 5.5+) or Netscape Navigator (v. 6+).</br>");  
		}
		#region Web Form Designer generated code
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
