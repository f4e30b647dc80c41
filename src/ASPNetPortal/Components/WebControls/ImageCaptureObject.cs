/*
 * Literal that writes an ActiveX object tag at prerender. The tag's id is the control's ClientID,
 * which is the id ImageCaptureButton passes to the browser. The codebase is the current full URL
 * plus DLL_NAME. The inner text is the localized message the browser shows when the object cannot
 * load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
  /// <summary>
  /// Summary description for ImageCaptureObject.
  /// </summary>
	[
		ToolboxData("<{0}:ImageCaptureObject runat=server></{0}:ImageCaptureObject>")
	]
	public class ImageCaptureObject : Literal
	{
		/// <summary>
		/// Appended to Dorledex.Functions.GetCurrentFullURL, so it needs the leading slash.
		/// </summary>
		public const string DLL_NAME = "/WebCaptureX.dll";

		public ImageCaptureObject()
		{
		}

		protected override void OnPreRender(EventArgs e)
		{
      // The text is built here rather than in markup because ClientID is only final inside the
      // page tree.
      string sOpenText = @"<object id=""{0}"" classid=""{1}"" codebase=""{2}"">{3}</object>";
			Text = string.Format(sOpenText,
				ClientID, "clsid:8843DAE5-F619-4B59-9F54-141E98FD6A27", 
        string.Concat(Dorledex.Functions.GetCurrentFullURL,DLL_NAME),
        Talteria.CRM.Core.Localization.Translator.ReturnLocString("WEBCONTROLS_ImageCaptureObject_ActiveXNotLoaded"));
      
      base.OnPreRender(e);
		}
  }
}
