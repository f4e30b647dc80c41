/*
 * Extends the TabStrip from Microsoft.Web.UI.WebControls. On the first request it translates tab
 * texts and tooltips. At every prerender it applies fixed image-backed styles from the current
 * images folder. It can also hook a client handler to the strip's onselectedindexchange.
 * Separators are skipped in both passes. The last item in Items is never translated and at
 * prerender gets the filler background and is disabled, so it acts as trailing filler rather than
 * a tab.
 */
namespace ASPNetPortal.Components.WebControls
{
  using System;
  using System.Web;
  using System.Web.UI;
  using System.Web.UI.WebControls;
  using Microsoft.Web.UI.WebControls;

  public class TabStrip : Microsoft.Web.UI.WebControls.TabStrip
  {
    /// <summary>
    /// Holds a JavaScript expression that is assigned to the element's onselectedindexchange.
    /// </summary>
    protected string onSelectedIndexChangeClient;

    public TabStrip()
    {
    }

    public string OnSelectedIndexChangeClient
    {
      get
      {
        return onSelectedIndexChangeClient;
      }
      set
      {
        // Setting null throws NullReferenceException from Trim.
        onSelectedIndexChangeClient = value.Trim();
      }
    }

    protected override void OnLoad(EventArgs e)
    {
      TabItemCollection ItemList = Items;
      int indx=0;
      foreach(TabItem CT in ItemList)
      {
        // Runs only when the page is not a postback, so texts are translated once. With five
        // items, indexes 0 to 3 qualify unless they are separators.
        if(!(CT is TabSeparator) && indx<ItemList.Count-1 && !Page.IsPostBack)
        {
          // A "###" prefix marks text to show untranslated: "###Home" becomes "Home". Replace
          // removes every "###", so "###A###B" becomes "AB".
          if(CT.Text.StartsWith("###"))
            CT.Text = CT.Text.Replace("###","");
          else
            CT.Text = Talteria.CRM.Core.Localization.Translator.ReturnLocString(CT.Text);
          // An empty tooltip is left untranslated.
          if(!ASPNetPortal.Functions.IsEmptyString(CT.ToolTip))
            CT.ToolTip = Talteria.CRM.Core.Localization.Translator.ReturnLocString(CT.ToolTip);
        }
        indx++;
      }

      base.OnLoad(e);
    }
    
    protected override void OnPreRender(EventArgs e)
    {
      TabItemCollection ItemList = Items;
      int indx=0;
      // Separator images are set again on each prerender from the current images folder.
      base.SepDefaultImageUrl = Dorledex.Functions.GetCurrentImagesFolder + "/zalOutS_sep.gif";
      base.SepHoverImageUrl = Dorledex.Functions.GetCurrentImagesFolder + "/zalOnS_sep.gif";
      base.SepSelectedImageUrl = Dorledex.Functions.GetCurrentImagesFolder + "/zalInS_sep.gif";
      foreach(TabItem CT in ItemList)
      {
        // The else pairs with the inner if. Separators get no styling, and a non-separator last
        // item takes the filler branch.
        if(!(CT is TabSeparator))
          if(indx<ItemList.Count-1)
        {
          CT.DefaultStyle.Add("background-color","transparent");
          CT.DefaultStyle.Add("padding-left","7px");
          CT.DefaultStyle.Add("padding-right","7px");
          CT.DefaultStyle.Add("padding-top","3px");      
          CT.DefaultStyle.Add("font-family","verdana");      
          CT.DefaultStyle.Add("height","25px");              
          CT.DefaultStyle.Add("background-image","url('" + Dorledex.Functions.GetCurrentImagesFolder + "/bg_out_top.gif')");      
          CT.HoverStyle.Add("background-color","transparent");                
          CT.HoverStyle.Add("font-family","verdana");
          CT.HoverStyle.Add("background-image","url('" + Dorledex.Functions.GetCurrentImagesFolder + "/bg_mouse.gif')");
          CT.SelectedStyle.Add("background-color","#FFFFFF");
          CT.SelectedStyle.Add("font-weight","bold");
          CT.SelectedStyle.Add("font-size","10px");
          CT.SelectedStyle.Add("font-family","verdana");            
          CT.SelectedStyle.Add("height","25px");        
          CT.SelectedStyle.Add("background-image","url('" + Dorledex.Functions.GetCurrentImagesFolder + "/bg_on_transp.gif')"); 
        }
        else
        { 
          // The last item only shows the background image and is disabled so it cannot be
          // selected.
          CT.DefaultStyle.Add("background-image", "url('" + Dorledex.Functions.GetCurrentImagesFolder + "/zalbgS.gif')");
          CT.DefaultStyle.Add("background-color","transparent");
          CT.HoverStyle.Add("background-image", "url('" + Dorledex.Functions.GetCurrentImagesFolder + "/zalbgS.gif')");
          CT.SelectedStyle.Add("background-image", "url('" + Dorledex.Functions.GetCurrentImagesFolder + "/zalbgS.gif')");
          CT.Enabled = false; 
        }
        indx++;
      }

      // The client hook is registered after the base prerender.
      base.OnPreRender(e);

      // The key includes ClientID, so each strip gets its own script. With "MyHandler" the script
      // runs document.getElementById('<ClientID>').onselectedindexchange=MyHandler.
      if(OnSelectedIndexChangeClient != null && OnSelectedIndexChangeClient.Length > 0)
      {
        Page.RegisterStartupScript("OnSelectedIndexChange" +this.ClientID,
                     "<SCRIPT>\r\n          <!--\r\n\t\t\t\t\t" +
                     "document.getElementById( '" + this.ClientID + "' ).onselectedindexchange=" + OnSelectedIndexChangeClient + ";\r\n          //-->\r\n          </SCRIPT>");
      }
    }
  }
}
