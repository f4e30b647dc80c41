/*
 * Backs a popup page for choosing, uploading and inserting an image into an HTML editor, returning
 * an IMG tag through window.returnValue. Page_Load takes the upload folder from the request, turns
 * a leading "~/" into the application path and rejects any folder outside ~/data/uploadedImages.
 * It then points the embedded image list at that folder plus the selected category, and on first
 * load fills the alignment list and creates one subfolder per category. The upload click handler
 * runs after Page_Load and reuses the HTMLBody it found. It checks the extension and whether the
 * name is taken, saves the file and schedules a script that returns the tag. OnPreRender registers
 * the script for inserting an existing image, built from the same folder.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;

namespace ASPNetPortal.DHTMLeditor
{
	/// <summary>
  /// Code behind for creating an Insert Image modal popup.
	/// </summary>
	public class InsertImage : Portal
	{
    /// <summary>
    /// Holds the upload folder as a URL path; Page_Load sets it again from the request on every
    /// request, so posted values are replaced.
    /// </summary>
    protected HtmlInputHidden PathToUploadFolder;
    protected TextBox TextBoxImageAlt;
    protected Image ImagePreview;
    protected DropDownList DropDownListImageAlign;
    protected TextBox TextBoxImageBorder;
    protected TextBox TextBoxImageWidth;
    protected TextBox TextBoxImageHeight;
    protected TextBox TextBoxImageVspace;
    protected TextBox TextBoxImageHspace;
    protected Button ButtonUploadFile;
    protected HtmlInputFile InputFilePicture;
    protected Label LabelUploadError;
    protected DropDownList DropDownListCategories;
    /// <summary>
    /// Stays null until Page_Load finds the BODY control; the upload handler writes its onload
    /// attribute and can do so only because Load runs before postback event handlers.
    /// </summary>
    protected HtmlGenericControl HTMLBody = null;
    
    private void Page_Load(object sender, System.EventArgs e)
    {
      PathToUploadFolder.Value = Request["PathToUploadFolder"];
      
      //If folder pathname starts with ~ -> change it
      if (PathToUploadFolder.Value.StartsWith(@"~/")) PathToUploadFolder.Value = PathToUploadFolder.Value.Replace(@"~/", Portal.RequestApplicationPath + "/");            
      
      //The folder must lie in the site's folder of uploaded images, where the editors upload
      string cImagesFolder = System.IO.Path.GetFullPath(Server.MapPath("~/data/uploadedImages")) + System.IO.Path.DirectorySeparatorChar;
      if (!(System.IO.Path.GetFullPath(Server.MapPath(PathToUploadFolder.Value)) + System.IO.Path.DirectorySeparatorChar).StartsWith(cImagesFolder, StringComparison.OrdinalIgnoreCase))
        throw new Exception("Upload folder for DHTML editor \"" + PathToUploadFolder.Value + "\" isn't in the folder of uploaded images.");
      
      //Set ImagesList.aspx page
      HtmlGenericControl _ImagesList = this.Page.FindControl("ImagesList") as HtmlGenericControl;
      // The list frame gets the folder with the selected category appended, URL-encoded; on a
      // postback it follows the category chosen by the user.
      _ImagesList.Attributes["src"] = "ListOfImages.aspx?PathToUploadFolder=" + Server.UrlEncode(this.GetUploadFolder); 
      
      HTMLBody = this.Page.FindControl("BODY") as HtmlGenericControl;
      // Every response starts hidden and calls InitPage on load; the upload handler may replace
      // onload later in the same request.
      HTMLBody.Attributes["onload"] = "InitPage();";
      HTMLBody.Attributes["style"] = "visibility:hidden;";
      
      // The error text is not kept in view state, so a message appears only on the postback that
      // set it.
      LabelUploadError.EnableViewState = false;
      
      // Runs only on the first request: the alignment items then persist through view state, and
      // category folders are created once when the popup opens.
      if (this.IsPostBack == false) 
      {
        this.FillDropDownListImageAlign();
        this.CreateDirectoryStructureFromCategories();
      }
    }
    
    /// <summary>
    /// Zaplni Drop-Down-List se zarovnanim obrazku.
    /// </summary>
    private void FillDropDownListImageAlign()
    {
      // Each ImageAlign value is turned into its name, and NotSet is skipped case-insensitively.
      // The item value is lower-cased, e.g. "AbsMiddle" gives the value "absmiddle", which is
      // written into the align attribute.
      foreach (ImageAlign EnumImgAlign in TypeDescriptor.GetConverter(typeof(ImageAlign)).GetStandardValues())
      {
        string cText = TypeDescriptor.GetConverter(EnumImgAlign).ConvertToString(EnumImgAlign);
        if (string.Compare(cText, ImageAlign.NotSet.ToString(), true) != 0)           
        {
          ListItem liLI = new ListItem();
          liLI.Text = cText;
          liLI.Value = cText.ToLower();
          
          this.DropDownListImageAlign.Items.Add(liLI);
        }
      }
    }
    
    /// <summary>
    /// Vytvoreni adresarove struktury z kategorii obrazku.
    /// </summary>
    private void CreateDirectoryStructureFromCategories()
    {
      string cPath;
      
      foreach (ListItem liLI in this.DropDownListCategories.Items)
      {
        // Items with an empty value stand for the upload folder itself, so no subfolder is made
        // for them.
        if (Functions.IsEmptyString(liLI.Value) == false)
        {
          try
          {
            cPath = this.Server.MapPath(this.PathToUploadFolder.Value) + "\\" + liLI.Value;
            // CreateDirectory also creates missing parent folders. A failure on one category is
            // reported through ShowException and the loop goes on to the next.
            if (System.IO.Directory.Exists(cPath) == false) System.IO.Directory.CreateDirectory(cPath);
          }
          catch (Exception eT)
          {
            Functions.ShowException("CreateDirectoryStructureFromCategories", eT);
          }
        }
      }
    }
    
    private void RegisterJSClientScript()
    {
      // Doubled braces survive string.Format as single braces, and {0} becomes the upload folder.
      // The script takes the file name after the last '/' of the preview image's src and adds each
      // numeric field. Width and height are added only when above zero.
      string cRegScript = @"
        <script Language=JavaScript>
        //Vlozi vybrany exstujici obrazek do dokumentu
        function InsertSelectedImage()
        {{
            var Thumbnail = document.images[PicturePreviewName];
            var ImageProperties = document.forms[0];
            var ImagePropertiesString;
            
            if(BadPicture)  //Pokud je vybran neplatny obrazek
            {{
              alert('Vyberte obrázek, který chcete vložit!!!');
            }}
            else  
            {{  
              ImagePropertiesString = ' src=""{0}/' + Thumbnail.src.substring(Thumbnail.src.lastIndexOf('/')+1,Thumbnail.src.length) + '""'
              ImagePropertiesString += ' alt=""' + encodeHTMLQuotes(ImageProperties.elements[TextBoxImageAltName].value) + '""'
              
              if(ImageProperties.elements[DropDownListImageAlignName].value != '')
              {{
                ImagePropertiesString += ' align=""' + ImageProperties.elements[DropDownListImageAlignName].value + '""'
              }}  
              
              if((!isNaN(ImageProperties.elements[TextBoxImageBorderName].value)))  
              {{
                ImagePropertiesString += ' border=""' + ImageProperties.elements[TextBoxImageBorderName].value + '""'
              }}  
              
              if((!isNaN(ImageProperties.elements[TextBoxImageWidthName].value)) && (ImageProperties.elements[TextBoxImageWidthName].value > 0))
              {{
                ImagePropertiesString += ' width=""' + ImageProperties.elements[TextBoxImageWidthName].value + '""'
              }}  
              
              if((!isNaN(ImageProperties.elements[TextBoxImageHeightName].value)) && (ImageProperties.elements[TextBoxImageHeightName].value > 0))
              {{
                ImagePropertiesString += ' height=""' + ImageProperties.elements[TextBoxImageHeightName].value + '""'
              }}
              
              if((!isNaN(ImageProperties.elements[TextBoxImageVspaceName].value)))  
              {{
                ImagePropertiesString += ' vspace=""' + ImageProperties.elements[TextBoxImageVspaceName].value + '""'
              }}
              
              if((!isNaN(ImageProperties.elements[TextBoxImageHspaceName].value)))
              {{    
                ImagePropertiesString += ' hspace=""' + ImageProperties.elements[TextBoxImageHspaceName].value + '""'
              }}  

              window.returnValue = '<IMG' + ImagePropertiesString + '>';
              window.close();
            }}  
        }}
        </script>
        ";
        
      // The folder is converted to a JScript string form before it goes into the script text.
      cRegScript = string.Format(cRegScript,Dorledex.Core.JScriptUtils.ConvertToJScriptString(this.GetUploadFolder));
      this.Page.RegisterClientScriptBlock("Script1", cRegScript);
    }
    
    protected override void OnInit(EventArgs e)
    {
      // Event handlers are wired before base.OnInit, so Load and the control events are subscribed
      // in time for this request.
      InitializeComponent();
      base.OnInit(e);
    }
    private void InitializeComponent()
    {    
      this.ButtonUploadFile.Click += new System.EventHandler(this.ButtonUploadFile_Click);
      this.Load += new System.EventHandler(this.Page_Load);
      this.DropDownListCategories.SelectedIndexChanged += new EventHandler(DropDownListCategories_SelectedIndexChanged);
    }

    /// <summary>
    /// Only non-empty trimmed fields become attributes, in a fixed order. For example, alt "Logo"
    /// and width "120" give ` alt="Logo" width="120"`. Alignment index 0 is treated as no
    /// alignment.
    /// </summary>
    private string DoImagePropertiesFromControls()
    {
      string cRetValue = string.Empty;
      
      if (this.TextBoxImageAlt.Text.Trim().Length != 0) cRetValue += " alt=\"" + this.TextBoxImageAlt.Text.Trim() + "\"";
      if (this.TextBoxImageBorder.Text.Trim().Length != 0) cRetValue += " border=\"" + this.TextBoxImageBorder.Text.Trim() + "\"";
      if (this.TextBoxImageHeight.Text.Trim().Length != 0) cRetValue += " height=\"" + this.TextBoxImageHeight.Text.Trim() + "\"";
      if (this.TextBoxImageHspace.Text.Trim().Length != 0) cRetValue += " hspace=\"" + this.TextBoxImageHspace.Text.Trim() + "\"";
      if (this.TextBoxImageVspace.Text.Trim().Length != 0) cRetValue += " vspace=\"" + this.TextBoxImageVspace.Text.Trim() + "\"";
      if (this.TextBoxImageWidth.Text.Trim().Length != 0) cRetValue += " width=\"" + this.TextBoxImageWidth.Text.Trim() + "\"";
      if (this.DropDownListImageAlign.SelectedIndex != 0) cRetValue += " align=\"" + this.DropDownListImageAlign.SelectedItem.Value + "\"";
      
      return cRetValue;      
    }
    
    private string GetUploadFolder
    {
      get
      {
        // With the folder "/app/data/uploadedImages" and category "cars" this gives
        // "/app/data/uploadedImages/cars"; an empty category value leaves the folder unchanged.
        string cRetValue = this.PathToUploadFolder.Value;
        
        if (!Functions.IsEmptyString(this.DropDownListCategories.SelectedItem.Value))
          cRetValue += "/" + this.DropDownListCategories.SelectedItem.Value.Trim(); 
        
        return cRetValue;
      }
    }
    
    
    // Event handlings
    //-------------------------------------------------------------
    private void DropDownListCategories_SelectedIndexChanged(object sender, EventArgs e)
    {      
    }

    
    private void ButtonUploadFile_Click(object sender, System.EventArgs e)
    {
      // PostedFile is null when the request carried no file field.
      if (InputFilePicture.PostedFile != null)
      {
        if (System.IO.Directory.Exists(this.Server.MapPath(GetUploadFolder)) == false)
        {
          throw new Exception("Specified upload folder for DHTML editor \"" + this.ID + "\" doesn't exists.");
        }
        
        // GetFileName drops any client-side directory part before invalid characters are removed.
        string cFileName = Functions.RemoveInvalidFileNameChars(System.IO.Path.GetFileName(InputFilePicture.PostedFile.FileName));
        
        // The check ignores case, so "Photo.JPG" passes while ".jpeg" or a missing extension is
        // rejected.
        switch (System.IO.Path.GetExtension(cFileName).ToLower())
        {
          case ".png":
          case ".jpg":
          case ".gif":
            break;
          default:
            LabelUploadError.Visible = true;
            LabelUploadError.Text = "Vybrali jste soubor s neplatnou koncovkou.\nPovolené koncovky jsou .png, .jpg, .gif.";
            HTMLBody.Attributes["onload"] = "InitPage();";
            return;
        }
        
        string cRelativePath = this.GetUploadFolder + "/" + cFileName;
        string cFullPath = this.Server.MapPath(cRelativePath);
        
        // Existing files are never overwritten. The onload script instead clicks the
        // choose-existing button, switching the user to picking from the list.
        if (System.IO.File.Exists(cFullPath) == true)
        {
          LabelUploadError.Visible = true;
          LabelUploadError.Text = "Uploadovaný obrázek již existuje.\nZvolte jiný nebo vyberte existující.";
          HTMLBody.Attributes["onload"] = "InitPage();document.forms[0].elements[ChooseExistingPictureButtonName].click();";      
        }
        else
        {
          try 
          {
            InputFilePicture.PostedFile.SaveAs(cFullPath);         
        
            //Return image -> use this path... 
            string cRegScript = @"
            <script Language=JavaScript>
              //Vlozi uploadovany obrazek
              function InsertUploadedPicture()
              {{
                window.returnValue = '<IMG src=""{0}"" {1}>';
                window.close()
              }}
            </script>
            ";
            // {0} receives the relative path and {1} the attribute string from the form fields,
            // each converted for embedding in JScript.
            cRegScript = string.Format(cRegScript,Dorledex.Core.JScriptUtils.ConvertToJScriptString(cRelativePath),Dorledex.Core.JScriptUtils.ConvertToJScriptString(this.DoImagePropertiesFromControls()));
            this.Page.RegisterClientScriptBlock("Script2", cRegScript);
            // InitPage runs before InsertUploadedPicture, which sets the return value and closes
            // the popup as soon as the page loads.
            HTMLBody.Attributes["onload"] = "InitPage();InsertUploadedPicture();";
          }
          catch (Exception eT)
          {
            // A failed save is written to the trace and the user is asked to retry; the page stays
            // open.
            this.Trace.Warn("Upload souboru", eT.Message);
            
            LabelUploadError.Visible = true;
            LabelUploadError.Text = "Upload souboru se nepovedl.\nZkuste operaci zopakovat.";
            HTMLBody.Attributes["onload"] = "InitPage();";
          }
        }
      }
    }
    
    protected override void OnPreRender(EventArgs e)
    {
      // Registering here rather than in Page_Load lets the script use the category selected after
      // postback events have run.
      this.RegisterJSClientScript();      
      
      base.OnPreRender(e);
    }
	}
}
