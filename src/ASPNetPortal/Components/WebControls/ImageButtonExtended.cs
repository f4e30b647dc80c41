/*
 * Image button that picks its image from Enabled, can render a text span to the left or right of
 * the image, and can gate clicks through a client-side JavaScript expression. OnPreRender chooses
 * the image URL. When a client function is set, it also registers a per-control wrapper function
 * and points the image's onclick at it. Render then writes the span before or after the base
 * image. Clicking the span posts back to this control through the page's postback reference.
 * RaisePostBackEvent answers that by raising Click and then Command.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ASPNetPortal.Components.WebControls
{
  /// <summary>
  /// Summary description for ImageButtonExtended.
  /// </summary>
  [
  ToolboxData("<{0}:ImageButtonExtended runat=server></{0}:ImageButtonExtended>")
  ]
  public class ImageButtonExtended : System.Web.UI.WebControls.ImageButton, IPostBackEventHandler
  {
	  public enum ImageButtonTextAlign
	  {
	    Left,Right
    }

    /// <summary>
    /// Stores the raw value. The getter patches it on every read, and OnPreRender tests this raw
    /// field for null or empty.
    /// </summary>
    private string                  _EnabledImageUrl=null;
    private string                  _DisabledImageUrl=null;
    private string                  _ClientSideFunction=null;
    private string                  _text=string.Empty;
    private ImageButtonTextAlign    _imageTextAlign=ImageButtonTextAlign.Right;
    private Style                   _imageTextStyle=new Style();
		private string _alternateText = string.Empty ;

    public ImageButtonExtended()
    {
    }

    public string EnabledImageUrl
    {
      get
      {
        return Dorledex.Functions.PatchImageUrl( _EnabledImageUrl );
      }
      set
      {
        _EnabledImageUrl = value;
      }
    }

    public string DisabledImageUrl
    {
      get
      {
        return Dorledex.Functions.PatchImageUrl( _DisabledImageUrl );
      }
      set
      {
        _DisabledImageUrl = value;
      }
    }

    /// <summary>
    /// The text is placed verbatim into generated script as if(&lt;expr&gt;==true). It must
    /// therefore be a JavaScript expression: "confirm('Save?')" lets the click through only when
    /// the user confirms.
    /// </summary>
    public string ClientSideFunction
    {
      get
      {
        return _ClientSideFunction;
      }
      set
      {
        _ClientSideFunction = value;
        // Null is stored as null. Only non-null values are trimmed.
        if(value!=null)
          _ClientSideFunction = value.Trim();
      }
    }

    public string Text
    {
      get
      {
        return _text;
      }
      set
      {
        _text=Talteria.CRM.Core.Localization.Translator.ReturnLocString(value);
      }
    }

    public ImageButtonTextAlign ImageTextAlign
    {
      get
      {
        return _imageTextAlign;
      }
      set
      {
        if(!value.GetType().Equals(typeof(ImageButtonTextAlign)))
          throw new Exception("ImageTextAlign property must be of the ImageButtonExtended.ImageButtonTextAlign enumeration type.");
        _imageTextAlign=value;
      }
    }

    public Style ImageTextStyle
    {
      get
      {
        return _imageTextStyle;
      }
      // Assigning null is ignored, so the previous style object is kept.
      set
      {
        if(value!=null)
           _imageTextStyle=value;
      }
    }

  	/// <summary>
  	/// Gets and Sets the AlternateText of the presented Image
  	/// </summary>
		public override string AlternateText
		{
			get
			{
				return _alternateText ;
			}
			set
			{
				_alternateText = Talteria.CRM.Core.Localization.Translator.ReturnLocString(value) ;
			}
		}

    protected override void OnLoad(EventArgs e)
    {
      base.OnLoad(e);
    }

    protected override void OnPreRender(EventArgs e)
    {
      // Falls back to the spacer image when neither branch below applies. For example, a disabled
      // button with no DisabledImageUrl shows the spacer even when EnabledImageUrl is set. This
      // runs on every prerender, so it overwrites any ImageUrl given in markup.
      ImageUrl = Dorledex.Functions.GetCurrentImagesFolder + "/spacer.gif";

      // Tests the raw fields but assigns through the getters, so the image URL is the patched one.
      if( ( _DisabledImageUrl != null )  && ( _DisabledImageUrl != string.Empty ) && ( !Enabled ) )
        ImageUrl = DisabledImageUrl;
      else
      if( ( _EnabledImageUrl != null )  && ( _EnabledImageUrl != string.Empty ) && ( Enabled ) )
        ImageUrl = EnabledImageUrl;

      // The old onclick is removed first because Attributes.Add would otherwise keep any earlier
      // handler. The wrapper returns false unless the expression equals true, and a false return
      // cancels the image's submit.
      if(_ClientSideFunction !=null &&_ClientSideFunction !=string.Empty)
      {
		    RenderClientFunctions() ;
        Attributes.Remove("onclick");
		    Attributes.Add("onclick", "return ClientSideFunctionIxleriaButton_" + ClientID + "();");
      }

      // Runs after onclick is set, so the base prerender already sees the new attributes.
      base.OnPreRender(e);
    }
    
    protected override void Render(HtmlTextWriter w)
    {
      // Left puts the text span before the image and Right puts it after. Any other value renders
      // no text.
      if(_imageTextAlign.Equals(ImageButtonTextAlign.Left))
        RenderImageText(w);
      base.Render(w);     
      if(_imageTextAlign.Equals(ImageButtonTextAlign.Right))
        RenderImageText(w);
    }

    /// <summary>
    /// Because the class lists IPostBackEventHandler again, the page calls this method for
    /// postbacks aimed at this control. There is no click position, so the coordinates are 0,0.
    /// </summary>
    public void RaisePostBackEvent(string eventArgument)
    {
      OnClick(new ImageClickEventArgs(0, 0));
      OnCommand(new CommandEventArgs(CommandName,CommandArgument));
    }

    // Private ***************************************************
    private void RenderImageText(HtmlTextWriter w)
    {    
      // Style
      if(_imageTextStyle!=null)
        _imageTextStyle.AddAttributesToRender(w);

      // Events
      if(!Enabled)
        w.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
      else
      {
        // With a client function, the span first calls the registered wrapper and posts back only
        // if it returns true.
        if(_ClientSideFunction!=null && _ClientSideFunction!=string.Empty)
        {
          string curSelectFunction="if (ClientSideFunctionIxleriaButton_" + ClientID + "()) " + Page.GetPostBackEventReference(this);
          w.AddAttribute("onclick",curSelectFunction);
        }
        else
          w.AddAttribute("onclick",Page.GetPostBackEventReference(this));
      }

      w.AddStyleAttribute("cursor","hand");
      // The span's tooltip shows the translated alternate text.
      w.AddAttribute(HtmlTextWriterAttribute.Title,AlternateText);
      w.RenderBeginTag(HtmlTextWriterTag.Span);
      w.Write(_text);
      w.RenderEndTag();
    }

    /// <summary>
    /// Emits a function named after ClientID, so each button on the page gets its own wrapper. The
    /// key also includes ClientID, so registering again on the same page does not add a second
    /// copy.
    /// </summary>
    private void RenderClientFunctions()
    {
      string sJScript = "\n<script language=\"JavaScript\">\n";
      sJScript += "<!--\n";
      sJScript += "function ClientSideFunctionIxleriaButton_" + ClientID + "()\n";
      sJScript += "{\n";
      sJScript += " if(" + _ClientSideFunction + "==true)\n";
      sJScript += " {\n";
      sJScript += " return true;\n";
      sJScript += " }\n";
      sJScript += "return false;\n";
      sJScript += "}\n";

      sJScript += "//-->\n";
      sJScript += "</script>\n";

      Page.RegisterClientScriptBlock( "ClientSideFunctionIxleriaButton_" + ClientID , sJScript );
    }
  }
}
