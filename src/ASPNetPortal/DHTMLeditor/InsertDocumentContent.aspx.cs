/*
 * Turns an uploaded `.txt`, `.htm` or `.html` file into text that the dialog hands back to its
 * opener. On the button click the file's bytes are decoded, whitespace control characters become
 * spaces, and the result goes into `TextAreaReturnContent`. A script block and a body `onload`
 * then make the reloaded popup set `window.returnValue` from that text area and close. A wrong
 * extension or empty content shows its own message in `LabelError`. No file, or an exception, ends
 * in a generic failure message, and exceptions are also written to the page trace.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ASPNetPortal.DHTMLeditor
{
	/// <summary>
  /// Code behind for creating an Insert Document Content -> means, creating content from file.
	/// </summary>
	public class InsertDocumentContent : Portal
	{
    protected System.Web.UI.WebControls.Button ButtonGetContent;
    protected System.Web.UI.HtmlControls.HtmlInputFile HTMLInputFileDocumentContent;
    protected System.Web.UI.WebControls.Label LabelError;
    protected System.Web.UI.HtmlControls.HtmlGenericControl HTMLBody;
    protected System.Web.UI.HtmlControls.HtmlTextArea TextAreaReturnContent;

    private void Page_Load(object sender, System.EventArgs e)
    {      
    }

    protected override void OnInit(EventArgs e)
    {
      InitializeComponent();
      base.OnInit(e);
    }
    
    private void InitializeComponent()
    {    
      this.ButtonGetContent.Click += new System.EventHandler(this.ButtonGetContent_Click);
      this.Load += new System.EventHandler(this.Page_Load);
    }

    private void ButtonGetContent_Click(object sender, System.EventArgs e)
    {
      // `PostedFile` is null when nothing was submitted; that case skips to the generic failure
      // message at the end.
      if (HTMLInputFileDocumentContent.PostedFile != null)
      {
        string cObsah = null; 
        
        try
        {
          string cScriptString;
          
          // The extension is lower-cased first, so "Page.HTML" matches ".html". Any other
          // extension, or none, leaves the switch and reaches the extension error.
          switch (Path.GetExtension(HTMLInputFileDocumentContent.PostedFile.FileName).ToLower())
          {
            case ".txt":
            case ".html":
            case ".htm":
              byte[] oFileStreamBytes;
              // The buffer is exactly `ContentLength` bytes. A zero-byte upload decodes to an
              // empty string, which the trim check below rejects.
              oFileStreamBytes = new byte[HTMLInputFileDocumentContent.PostedFile.ContentLength]; 
              HTMLInputFileDocumentContent.PostedFile.InputStream.Read(oFileStreamBytes, 0, oFileStreamBytes.Length);  

              // The bytes are decoded with the server's default code page, not with any encoding
              // the file itself declares.
              System.Text.Encoding defaultEncoding = System.Text.Encoding.Default;
              cObsah = defaultEncoding.GetString(oFileStreamBytes);                     
              if (cObsah==null) cObsah = string.Empty; 
              
              //Replace new lines
              cObsah = Regex.Replace(cObsah, @"\f|\r|\t|\v|\n"," ");             
              
              // Each form feed, CR, tab, vertical tab and LF is now one space, so "a\r\nb" became
              // "a  b". Text made only of such characters trims to length zero and is rejected
              // here.
              if (cObsah.Trim().Length == 0)
              {
                this.ShowErrorMessage("Vkládaný obsah má nulovou délku.<BR>Zadali jste neplatný soubor nebo jste zvolili soubor, který nemá obsah.");                
                return;
              }
              
              // The text area carries the content to the client, where the script finds it by its
              // `ClientID`.
              TextAreaReturnContent.Value = cObsah;
                  
              //Return DocumentContent
              cScriptString = @"
                <script Language=JavaScript>
                  function ReturnDocumentContent()
                  {{
                    window.returnValue = document.forms[0].elements['{0}'].value;
                    window.close()
                  }}
                </script>
                ";
                
              // The doubled braces in the template are format escapes, so only `{0}` is replaced,
              // by the text area's `ClientID`.
              cScriptString = string.Format(cScriptString,TextAreaReturnContent.ClientID);
              this.Page.RegisterClientScriptBlock("Script", cScriptString);
              // With `onload` set, the posted-back page runs `ReturnDocumentContent` as soon as it
              // loads, which returns the text and closes the dialog.
              HTMLBody.Attributes["onload"] = "ReturnDocumentContent();";
               
              return;
               
          }
        
          // Reached only when the extension matched none of the three cases.
          this.ShowErrorMessage("Vybrali jste soubor s neplatnou koncovkou.<BR>Povolené koncovky jsou .htm, .html, .txt.");                
          return;
        }
        catch (Exception eT)
        {
          // The exception is recorded only in the trace; control then falls through to the generic
          // failure message below.
          this.Trace.Warn("File upload", eT.Message);
        }
      }
      
      //ShowErrorMessage
      this.ShowErrorMessage("Nahrání obsahu Vámi vybraného souboru se nepovedl.<BR>Prosím, zkuste operaci zopakovat.");                      
    }
  
    private void ShowErrorMessage(string errorMessage)
    {      
      // The messages contain `<BR>`, and `Label.Text` is rendered as HTML, so the break shows as a
      // line break.
      LabelError.Text = errorMessage;
      LabelError.Visible = true;
    }
	}   
}
