/*
 * Lists the `.png`, `.jpg` and `.gif` files of the folder named by the `PathToUploadFolder` query
 * value as clickable table rows. Each row shows the file name, the pixel size and the length in
 * bytes. A leading "~/" is swapped for the application path before the folder is mapped to disk
 * and embedded in the client script. Clicking a row runs `GetPicture`, which highlights that row
 * and updates the parent window's preview image, path text and insert button. Files that fail to
 * open as images are reported through `Functions.ShowException` and left out. `RowImagesNotFound`
 * is shown when no file with an image extension was met.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;

namespace ASPNetPortal.DHTMLeditor
{
	/// <summary>
  /// Code behind for ListOfImages modal popup - list of images of a gallery of DHTMLEditor.
	/// </summary>
	public class ListOfImages : Portal
	{
    protected Table ListOfImagesTable;
    protected TableRow RowImagesNotFound;
    
    /// <summary>
    /// Holds the folder as a virtual path; `RegisterJS` embeds it as the base URL of preview
    /// images, so it must be set first.
    /// </summary>
    private string PathToUploadFolder = null;

    private void Page_Load(object sender, System.EventArgs e)
    {
      PathToUploadFolder = Request.QueryString["PathToUploadFolder"].Trim();
        
      //If folder pathname starts with ~ -> change it
      if (PathToUploadFolder.StartsWith(@"~/")) PathToUploadFolder = PathToUploadFolder.Replace(@"~/", Portal.RequestApplicationPath + "/");      
        
      // Runs after the "~/" expansion, so the script gets, for example, "/app/Images" rather than
      // "~/Images".
      RegisterJS();
      
      bool bNalezenObrazek = false;
      // `MapPath` turns the virtual folder into the physical directory that is enumerated.
      string cPathSouboru = Server.MapPath(PathToUploadFolder);
      DirectoryInfo diDir = new DirectoryInfo(cPathSouboru);
      
      // A missing folder adds no rows, and the not-found row becomes visible below.
      if (diDir.Exists)
      {  
        FileInfo[] fiSoubory = diDir.GetFiles();
        
        if (fiSoubory.Length != 0)
        {
          // Numbers rows from 1, giving ids `ListItem1`, `ListItem2` and so on. It grows only when
          // a row is added, so skipped files leave no gaps.
          int iPocet = 1;
          foreach (FileInfo fiSoubor in fiSoubory)
          {
            // The extension is compared lower-cased, so "PHOTO.JPG" is listed; other file types
            // are passed over silently.
            switch (fiSoubor.Extension.ToLower())
            {
              case ".png":
              case ".jpg":
              case ".gif":
                string cFileName;
                int iHeight, iWidth;
                long lSize;
                
                cFileName = fiSoubor.Name;
                // The flag is set before the image is opened, so a file with an image extension
                // that fails to load still hides the not-found row.
                bNalezenObrazek = true;
                iHeight = 0;
                iWidth = 0;
                lSize = 0;
                try
                {
                  // The `using` block disposes the `Image`, which releases the file handle that
                  // `Image.FromFile` holds.
                  using (System.Drawing.Image img = System.Drawing.Image.FromFile(fiSoubor.FullName))
                  {
                    iHeight = img.Size.Height;
                    iWidth = img.Size.Width;
                  }
                  lSize = fiSoubor.Length;
                }
                catch (Exception eT)
                {
                  Functions.ShowException("ASPNetPortal.DHTMLeditor.ListOfImages (" + cFileName + ")", eT);
                  // Skips building a row for the file that could not be read as an image.
                  continue;
                }
                
                TableCell tcFileName = new TableCell();
                tcFileName.CssClass = "ListBold";
                tcFileName.Text = cFileName;
                
                TableCell tcSize = new TableCell();
                tcSize.CssClass = "List";
                tcSize.HorizontalAlign = HorizontalAlign.Center;
                // Shown as width x height, for example "640x480".
                tcSize.Text = iWidth.ToString() + "x" + iHeight.ToString();
                
                TableCell tcLenght = new TableCell();
                tcLenght.CssClass = "List";
                tcLenght.HorizontalAlign = HorizontalAlign.Right;
                // Byte count, a "b" and a non-breaking space, for example "2048 b&nbsp;".
                tcLenght.Text = lSize.ToString() + " b&nbsp;";
                
                TableRow trRow = new TableRow();
                trRow.ID = "ListItem" + iPocet;
                // The handler receives this row's id. The `filename` attribute is what
                // `GetPicture` reads as `Rows[i].filename` to build the preview URL.
                trRow.Attributes.Add("onclick", "GetPicture(this.id)");
                trRow.Attributes.Add("filename", cFileName); 
                
                trRow.Cells.Add(tcFileName);
                trRow.Cells.Add(tcSize);
                trRow.Cells.Add(tcLenght);
                ListOfImagesTable.Rows.Add(trRow);
                iPocet++;  
                break;
            }
          }
          
        }
      }
      
      // Stays false only when the folder is missing, empty, or holds no file with a listed
      // extension.
      if (bNalezenObrazek == false) 
      {
        RowImagesNotFound.Visible = true;
      }
    }
    
    private void RegisterJS()
    {
      // `GetPicture` walks the rows of the clicked row's parent and never restyles index 0. It
      // gives the clicked row's cells the class `SelectedList` and all other rows `List`. It also
      // points the parent's `PicturePreview` at folder + "/" + filename. Doubled braces are format
      // escapes; `{0}` receives the folder.
      string cJS = @"    
        <SCRIPT language=javascript>
        <!--
          function GetPicture(Id)
          {{
            var SelectedRow = document.all[Id];
            var Table = SelectedRow.parentElement;
            var Rows = Table.childNodes; 
            var i,j;
            var Cells; 
            var Thumbnail = parent.document.images['PicturePreview'];
            
            for(i=0;i<Rows.length;i++)
            {{
              Cells = Rows[i].childNodes; 
              if((Rows[i].id == Id) && (i!=0))
              {{
                for(j=0;j<Cells.length;j++)
                {{
                  Cells[j].className = 'SelectedList';
                  Thumbnail.src = '{0}/' + Rows[i].filename;
                  parent.document.all['PicturePath'].innerText = Rows[i].filename;
                  parent.document.forms[0].elements['InserSelectedPicture'].disabled = false;
                }}  
              }}
              else
              {{
                if(i != 0)
                {{
                  for(j=0;j<Cells.length;j++)
                  {{
                    Cells[j].className = 'List';
                  }}  
                }}  
              }}
            }}      
          }}
        //-->
        </SCRIPT>
      ";
      
      // The folder goes through `JScriptUtils.ConvertToJScriptString` before replacing `{0}`
      // inside the single-quoted script literal.
      this.Page.RegisterClientScriptBlock("Script", string.Format(cJS, Dorledex.Core.JScriptUtils.ConvertToJScriptString(this.PathToUploadFolder)));
    }
    
    protected override void OnInit(EventArgs e)
    {
      // Attaches `Page_Load` before `base.OnInit`, so it is registered before `Load` fires.
      InitializeComponent();
      base.OnInit(e);
    }
    private void InitializeComponent()
    {    
      this.Load += new System.EventHandler(this.Page_Load);
    }
  }
}
