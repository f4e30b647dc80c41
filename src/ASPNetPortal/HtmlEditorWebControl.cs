/*
 * Provides a rich-text editor whose editing runs in a client script block that OnPreRender builds
 * and registers. In the browser, onload copies the hidden HTML field into the editable div. Each
 * blur copies the div's HTML and text back into the two hidden fields. Toolbar items are bound by
 * position to editing commands and to modal dialog pages that return markup to paste. On postback,
 * Html and Text read those hidden fields, and Html removes the page's and site's absolute address
 * prefixes. OnPreRender needs UploadFolderPath to map to an existing folder and a form above the
 * control, or it throws before any script is registered.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;

namespace ASPNetPortal
{
    /// <summary>
    /// User control for rich-text editing. Client script keeps the editable div and two hidden
    /// fields in step, so the posted HTML and text travel with the form. The server side strips the
    /// page's own absolute addresses from the HTML on read.
    /// </summary>
    public class HtmlEditorWebControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Client onload appends this marker to the editable div through placeholder {18}, so both
        /// Html and Text strip it again. It sits inside a single-quoted script string, so it must
        /// never contain a quote or a line break.
        /// </summary>
        private const string EndMark = "<!-- text end -->";

        /// <summary>
        /// The editable region. In the script it is {3}: its innerHTML and innerText are copied
        /// into the hidden fields on blur.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl oDiv;

        /// <summary>
        /// Posted HTML ({4}) and plain text ({5}) of the editor. They are reached in script as
        /// form.fieldId, so they must stay direct fields of the form found by findParent.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden oHiddenHtml;
        /// <summary>
        /// Html's setter writes only the HTML field. This field gets its value in the browser from
        /// the div's innerText, both in DoOnload and in DoOnblur.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden oHiddenText;

        /// <summary>
        /// Toolbars 1 and 2 are {1} and {2}, and their buttons are bound by item index in DoOnload.
        /// Toolbar 3 is {9} and holds only the design/source toggle at index 0.
        /// </summary>
        protected Microsoft.Web.UI.WebControls.Toolbar oToolbar1;
        /// <summary>
        /// Toolbar 2 items 0 to 20 are bound by index in DoOnload. Items 3, 6, 11 and 15 get no
        /// handler, so inserting or removing an item in the markup shifts every later command.
        /// </summary>
        protected Microsoft.Web.UI.WebControls.Toolbar oToolbar2;
        protected Microsoft.Web.UI.WebControls.Toolbar oToolbar3;

        /// <summary>
        /// These button fields are used only to set each button's image. Click handlers are
        /// attached in script by toolbar item index, not through these fields.
        /// </summary>
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonNewDoc;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonOpenDoc;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonBold;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonItalic;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonUnderline;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonStrikethrough;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonSuperscript;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonSubscript;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonCut;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonCopy;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonPaste;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonUndo;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonRedo;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonNumberlist;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonBulletlist;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonOutdent;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonIndent;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonJustifyLeft;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonJustifyCenter;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonJustifyRight;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonFontcolor;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonBackcolor;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonImage;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonLink;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonRemove;
        protected Microsoft.Web.UI.WebControls.ToolbarButton TButtonHTML;

        private string _controlId;
        private string _buttonId;
        /// <summary>
        /// Also joined unencoded into the PathToUploadFolder value of the image and link dialog
        /// URLs. EncodeUrlValue then encodes each whole dialog URL once, so the folder path travels
        /// as part of a single FrameURL value.
        /// </summary>
        private string _UploadFolderPath = null;

        /// <summary>
        /// Client id of an element that is disabled while the source view is shown. If no such
        /// element exists, the script skips it.
        /// </summary>
        public string DisableControlId
        {
            set { _controlId = value; }
            get { return _controlId; }
        }

        /// <summary>
        /// Client id of a button treated like DisableControlId while the source view is shown.
        /// </summary>
        public string DisableButtonId
        {
            set { _buttonId = value; }
            get { return _buttonId; }
        }

        /// <summary>
        /// Virtual path of the upload folder. OnPreRender throws unless it is set and maps to an
        /// existing directory.
        /// </summary>
        public string UploadFolderPath
        {
            // No validation here. The value is checked only in OnPreRender, so it may be set at
            // any time before rendering.
            set
            {
                _UploadFolderPath = value;
            }
            //If UploadFolderPath isn;t set return Null
            get
            {
                return _UploadFolderPath;
            }
        }

        /// <summary>
        /// HttpUtility.UrlEncode leaves the apostrophe as it is. It is encoded here too because the
        /// result is placed inside a single-quoted script string ('&amp;tabid={17}'). A null input
        /// gives null, which string.Format renders as empty.
        /// </summary>
        private static string EncodeUrlValue(string value)
        {
            // UrlEncode turns '?', '=', '&' and '/' into %xx forms and spaces into '+', so an
            // embedded dialog address stays one query value. For example,
            // InsertImage.aspx?PathToUploadFolder=/up&tabid=5 becomes
            // InsertImage.aspx%3fPathToUploadFolder%3d%2fup%26tabid%3d5.
            string encoded = HttpUtility.UrlEncode(value);
            // The apostrophe is the only character changed after encoding, so a tab id of O'x
            // becomes O%27x.
            return encoded == null ? null : encoded.Replace("'", "%27");
        }

        private string getAbsolutePath()
        {
            // GetLeftPart(Path) keeps the scheme, host, port and path and drops the query and
            // fragment.
            string path = (Request.Url.GetLeftPart(UriPartial.Path));
            // Backslashes become slashes first, so LastIndexOf finds the folder end even when a
            // backslash separated the path segments.
            path = path.Replace(@"\", @"/");
            // The result always contains the '//' after the scheme, so a slash is found. Adding 1
            // in the Substring keeps the trailing slash in the returned folder address.
            int n = path.LastIndexOf("/");
            return path.Substring(0, n + 1);
        }
        /// <summary>
        /// Setter and getter work on the same hidden field. The client moves its content into the
        /// div on load and back out on blur, so a value set here comes back edited after a
        /// postback.
        /// </summary>
        public string Html
        {
            // The client onload copies this value into the div's innerHTML, so what is set here is
            // shown as markup, not as literal text.
            set
            {
                oHiddenHtml.Value = value;
            }
            // Reads the value the browser posted, which DoOnblur last wrote from the div's
            // innerHTML.
            get
            {
                string content = oHiddenHtml.Value;

                // strPath is the page address without its query string.
                string strPath = this.Request.Url.Query.Length > 0 ? this.Request.Url.AbsoluteUri.Replace(this.Request.Url.Query, String.Empty) : this.Request.Url.AbsoluteUri;

                content = content.Replace(getAbsolutePath(), String.Empty);
                // In serialized HTML attributes the query's "&" appears as "&amp;", so the query
                // is HTML-encoded to match that form.
                content = content.Replace(strPath + HttpUtility.HtmlEncode(this.Request.Url.Query), String.Empty);
                content = content.Replace(strPath, String.Empty);
                content = content.Replace(Request.Url.GetLeftPart(UriPartial.Authority), String.Empty);

                // Replace removes every occurrence, so each copy of the marker goes even if
                // several onloads appended it more than once before posting.
                content = content.Replace(EndMark, String.Empty);
                return content;
            }
        }

        /// <summary>
        /// Read-only, because the plain text is derived in the browser from the div's innerText,
        /// not supplied by the server.
        /// </summary>
        public string Text
        {
            // Plain text only loses the marker; its addresses are kept.
            get { return oHiddenText.Value.Replace(EndMark, String.Empty); }
        }

        /// <summary>
        /// Attached to Load in InitializeComponent but empty. All setup happens in OnPreRender,
        /// where the final client ids are known.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Sets each toolbar button's image from a fixed folder under Functions.GetCurrentFullURL.
        /// A missing .gif only shows as a broken image.
        /// </summary>
        private void SetToolbarButtonsImages()
        {
            string absolutePathToImageFolder = Functions.GetCurrentFullURL + "/DHTMLeditor/HTMLEditorImages/";

            //Nastaveni obrazku v tlacitkach aktualniho toolbaru
            TButtonNewDoc.ImageUrl = absolutePathToImageFolder + "New.gif";
            TButtonOpenDoc.ImageUrl = absolutePathToImageFolder + "Open.gif";
            TButtonBackcolor.ImageUrl = absolutePathToImageFolder + "Backcolor.gif";
            TButtonBold.ImageUrl = absolutePathToImageFolder + "Bold.gif";
            TButtonBulletlist.ImageUrl = absolutePathToImageFolder + "Bulletlist.gif";
            TButtonCopy.ImageUrl = absolutePathToImageFolder + "Copy.gif";
            TButtonCut.ImageUrl = absolutePathToImageFolder + "Cut.gif";
            TButtonFontcolor.ImageUrl = absolutePathToImageFolder + "Fontcolor.gif";
            TButtonHTML.ImageUrl = absolutePathToImageFolder + "HTML.gif";
            TButtonImage.ImageUrl = absolutePathToImageFolder + "Image.gif";
            TButtonIndent.ImageUrl = absolutePathToImageFolder + "Indent.gif";
            TButtonItalic.ImageUrl = absolutePathToImageFolder + "Italic.gif";
            TButtonJustifyCenter.ImageUrl = absolutePathToImageFolder + "JustifyCenter.gif";
            TButtonJustifyLeft.ImageUrl = absolutePathToImageFolder + "JustifyLeft.gif";
            TButtonJustifyRight.ImageUrl = absolutePathToImageFolder + "JustifyRight.gif";
            TButtonLink.ImageUrl = absolutePathToImageFolder + "Link.gif";
            TButtonNumberlist.ImageUrl = absolutePathToImageFolder + "Numberlist.gif";
            TButtonOutdent.ImageUrl = absolutePathToImageFolder + "Outdent.gif";
            TButtonPaste.ImageUrl = absolutePathToImageFolder + "Paste.gif";
            TButtonRedo.ImageUrl = absolutePathToImageFolder + "Redo.gif";
            TButtonRemove.ImageUrl = absolutePathToImageFolder + "RemoveLink.gif";
            TButtonStrikethrough.ImageUrl = absolutePathToImageFolder + "Strikethrough.gif";
            TButtonSubscript.ImageUrl = absolutePathToImageFolder + "Subscript.gif";
            TButtonSuperscript.ImageUrl = absolutePathToImageFolder + "Superscript.gif";
            TButtonUnderline.ImageUrl = absolutePathToImageFolder + "Underline.gif";
            TButtonUndo.ImageUrl = absolutePathToImageFolder + "Undo.gif";
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Handlers are attached during Init, which precedes Load, so Page_Load is registered
        /// before the Load event is raised.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        /// <summary>
        /// Walks up from cnt until a control casts to HtmlForm and returns that form's ClientID. A
        /// failed cast throws, and the catch moves one level up. With no form above, cnt becomes
        /// null, the catch's cnt.Parent throws, and that exception escapes the method.
        /// </summary>
        private string findParent(Control cnt)
        {
            // Assigned only on the path that breaks out of the loop. The only other exit is an
            // exception thrown from the catch.
            string strCntId;

            while (true)
            {
                try
                {
                    // The two casts act as one. A control of another type raises
                    // InvalidCastException. A null cnt passes the cast and fails on x.ClientID
                    // instead, which also lands in the catch.
                    System.Web.UI.HtmlControls.HtmlForm x = (System.Web.UI.HtmlControls.HtmlForm)((System.Web.UI.HtmlControls.HtmlForm)cnt);
                    strCntId = x.ClientID;
                    break;
                }
                catch
                {
                    // Moves one level up per failed attempt. An editor inside a placeholder inside
                    // the form fails twice before the form's ClientID is returned.
                    cnt = cnt.Parent;
                    continue;
                }
            }
            return strCntId;
        }
        /// <summary>
        /// In the emitted script, onload fills the div and binds blur and focus. It builds the font
        /// and block-format drop-downs at toolbar 1 positions 3 and 4 from index 1, skipping each
        /// fallback list's empty first entry. Each hidden toolbar adds 32px to the div's height, so
        /// hiding both grows it by 64px and showing them shrinks it back. The toolbar 3 toggle
        /// switches source view by moving innerHTML into innerText and back. Dialog helpers paste
        /// the returned HTML at the selection.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            // Image URLs are set before the checks below, so they are in place even when the
            // checks throw.
            SetToolbarButtonsImages();

            // Checked on every render, so a page that never sets the property fails here with the
            // control's ID in the message.
            if (_UploadFolderPath == null)
                throw new Exception("Upload folder for DHTML editor \"" + this.ID + "\" isn't specified.");

            // MapPath turns the virtual path into a physical one, for example ~/Uploads into a
            // folder under the application root. Directory.Exists accepts only directories, so a
            // file at that path still fails the check.
            if (!Directory.Exists(this.Server.MapPath(_UploadFolderPath)))
                throw new Exception("Specified upload folder for DHTML editor \"" + this.ID + "\" doesn't exists.");

            // The form id is placeholder {6}, used in script to reach the hidden fields.
            string parentFormId = findParent(this.Parent);
            // Format template: literal braces are doubled. {0} is this control's ClientID,
            // prefixed to every per-editor function and variable so several editors on one page do
            // not collide. ColorPicker and OpenDialogWindow carry no prefix: each instance defines
            // them again, and the last definition wins. Both use only {16} and {17}, which are the
            // same for every instance in one request.
            string strScriptCode = @"
<script>
window.attachEvent(""onload"", {0}DoOnload);
var {0}sInitColor = null;
var {0}sInitForeColor = null;
var {0}sInitBackColor = null;

function {0}DoOnblur()
{{
	{6}.{4}.value = {3}.innerHTML;
	{6}.{5}.value = {3}.innerText;

  switch(document.activeElement.id)
  {{
    case '{1}':
    case '{2}':
      break;
    default:
    {{
      if({3}.dataFormatAs == 'html')
      {{
        {0}DisableToolbar({1});
        {0}DisableToolbar({2});
      }}
      break;
    }}
  }}
}}

function {0}DoFocus()
{{
  if({3}.dataFormatAs == 'html')  
  {{
    {0}EnableToolBar({1});
    {0}EnableToolBar({2});
  }}
  document.recalc(true);
  {3}.normalize();
}}

function {0}DisableToolbar(ToolBar)
{{
  ToolBar.style.display = 'none';
  {3}.style.height = (parseInt({3}.style.height) + 32) + 'px';
  /*
  for(var i=0;i<ToolBar.numItems;i++)
  {{
    var Item = ToolBar.getItem(i);
    if(Item.getAttribute('onclick') != null)
    {{
      Item.setAttribute('onclickbackup', Item.getAttribute('onclick'));
      Item.setAttribute('onclick', null);
    }}
    Item.setAttribute('disabled', true);
  }}
  ToolBar.style.filter = 'alpha(opacity=25)';
  */
}}

function {0}EnableToolBar(ToolBar)
{{
  ToolBar.style.display = '';
  {3}.style.height = (parseInt({3}.style.height) - 32) + 'px';
  /*
  for(var i=0;i<ToolBar.numItems;i++)
  {{
    var Item = ToolBar.getItem(i);
    if(Item.getAttribute('onclickbackup') != null)
    {{
      Item.setAttribute('onclick', Item.getAttribute('onclickbackup'));
    }}
    Item.setAttribute('disabled', false);
  }}
  ToolBar.style.filter = '';
  */
}}

function {0}DoOnload()
{{
	{3}.innerHTML = {6}.{4}.value;
	{6}.{5}.value = {3}.innerText;
	{3}.attachEvent(""onblur"", {0}DoOnblur);
  {3}.attachEvent(""onfocus"", {0}DoFocus);

	{0}getSystemFonts();
	{0}getBlockFormats();

	{1}.setAttribute(""onbuttonclick"", null);
	{1}.getItem(0).setAttribute(""onclick"", {0}NewDocument);
  {1}.getItem(1).setAttribute(""onclick"", {0}OpenDocument);
	{1}.getItem(5).setAttribute(""onchange"", {0}ChangeFontSize);
	{1}.getItem(7).setAttribute(""onclick"", {0}FormatBold);
	{1}.getItem(8).setAttribute(""onclick"", {0}FormatItalic);
	{1}.getItem(9).setAttribute(""onclick"", {0}FormatUnderline);
	{1}.getItem(10).setAttribute(""onclick"", {0}FormatStrikeThrough);
	{1}.getItem(12).setAttribute(""onclick"", {0}FormatSuperscript);
	{1}.getItem(13).setAttribute(""onclick"", {0}FormatSubscript);

	{2}.setAttribute(""onbuttonclick"", null);
	{2}.getItem(0).setAttribute(""onclick"", {0}FormatCut);
	{2}.getItem(1).setAttribute(""onclick"", {0}FormatCopy);
	{2}.getItem(2).setAttribute(""onclick"", {0}FormatPaste);
	{2}.getItem(4).setAttribute(""onclick"", {0}FormatUndo);
	{2}.getItem(5).setAttribute(""onclick"", {0}FormatRedo);
	{2}.getItem(7).setAttribute(""onclick"", {0}FormatInsertOrderedList);
	{2}.getItem(8).setAttribute(""onclick"", {0}FormatInsertUnorderedList);
	{2}.getItem(9).setAttribute(""onclick"", {0}FormatOutdent);
	{2}.getItem(10).setAttribute(""onclick"", {0}FormatIndent);
	{2}.getItem(12).setAttribute(""onclick"", {0}FormatJustifyLeft);
	{2}.getItem(13).setAttribute(""onclick"", {0}FormatJustifyCenter);
	{2}.getItem(14).setAttribute(""onclick"", {0}FormatJustifyRight);
	{2}.getItem(16).setAttribute(""onclick"", {0}ForeColorDialog);
	{2}.getItem(17).setAttribute(""onclick"", {0}BackColorDialog);
  {2}.getItem(18).setAttribute(""onclick"", {0}InsertImage);
  {2}.getItem(19).setAttribute(""onclick"", {0}AddLink);
  {2}.getItem(20).setAttribute(""onclick"", {0}RemoveLink);
  
  {9}.setAttribute(""onbuttonclick"", null);
  {9}.getItem(0).setAttribute(""onclick"", {0}ChangeDesignHTMLView);
	try{{
  {3}.focus();
	}}catch(exception){{}}
  document.recalc(true);
  {3}.innerHTML += '{18}';
  {3}.normalize();
}}

function {0}FormatBold()
{{
	document.execCommand(""Bold"");
}}

function {0}FormatItalic()
{{
	document.execCommand(""Italic"");
}}

function {0}FormatUnderline()
{{
	document.execCommand(""Underline"");
}}

function {0}FormatStrikeThrough()
{{
	document.execCommand(""StrikeThrough"");
}}

function {0}FormatSuperscript()
{{
	document.execCommand(""Superscript"");
}}

function {0}FormatSubscript()
{{
	document.execCommand(""Subscript"");
}}

function {0}FormatCut()
{{
	document.execCommand(""Cut"");
}}

function {0}FormatCopy()
{{
	document.execCommand(""Copy"");
}}

function {0}FormatPaste()
{{
	document.execCommand(""Paste"");
}}

function {0}FormatUndo()
{{
	document.execCommand(""Undo"");
}}

function {0}FormatRedo()
{{
	document.execCommand(""Redo"");
}}

function {0}FormatInsertOrderedList()
{{
	document.execCommand(""InsertOrderedList"");
}}

function {0}FormatInsertUnorderedList()
{{
	document.execCommand(""InsertUnorderedList"");
}}

function {0}FormatOutdent()
{{
	document.execCommand(""Outdent"");
}}

function {0}FormatIndent()
{{
	document.execCommand(""Indent"");
}}

function {0}FormatJustifyLeft()
{{
	document.execCommand(""JustifyLeft"");
}}

function {0}FormatJustifyCenter()
{{
	document.execCommand(""JustifyCenter"");
}}

function {0}FormatJustifyRight()
{{
	document.execCommand(""JustifyRight"");
}}

function {0}getSystemFonts()
{{
  var dlgHelper = document.all.dlgHelper;	
  var fArray;	
  var oDropDown = {1}.createDropDownListAt(""3"");
	oDropDown.setAttribute(""id"", ""FontNameList"");
  
  if(typeof(dlgHelper.fonts)=='object')
  {{
    fArray = new Array();    
    var a = dlgHelper.fonts.Count;
	  for (i = 1; i < dlgHelper.fonts.Count; i++)
	  {{
		  fArray[i] = dlgHelper.fonts(i);
    }}
  }}
  else
  {{
    fArray = new Array('','Arial Baltic','Arial Black', 'Arial CE', 'Arial Narrow', 'Book Antiqua', 'Century Gothic', 'Comic Sans MS', 'Courier', 'Courier New', 'Courier New CE', 'Fixedsys', 'Garamond', 'Georgia', 'Haettenschweiler', 'Impact', 'Lucida Console', 'Lucida Sans Unicode', 'Marlett', 'Microsoft Sans Serif', 'Modern', 'Monotype Corsiva', 'MS Sans Serif', 'MS Serif', 'Palatino Linotype', 'Roman', 'Script', 'Symbol', 'System', 'Tahoma', 'Times New Roman', 'Times New Roman CE', 'Trebuchet MS', 'Verdana', 'Webdings', 'Wingdings', 'Wingdings 2', 'Wingdings 3');
  }}
	

  
  for (i=1;i<fArray.length;i++)
  {{
    var aOptions = oDropDown.getOptions();
	  var oOption = document.createElement(""OPTION"");
	  aOptions.add(oOption);
	  oOption.text = fArray[i];
	  oOption.value = i;
	}}  
  
	oDropDown.setAttribute(""onchange"", {0}ChangeFont);
  
}}

function {0}ChangeFont()
{{
	var sSelected = {1}.getItem(3).getOptions().item({1}.getItem(3).getAttribute(""selectedIndex""));
	document.execCommand(""FontName"", false, sSelected.text);
}}

function {0}getBlockFormats()
{{
	var dlgHelper = document.all.dlgHelper;
  var a = (typeof(dlgHelper.blockFormats)=='object') ? dlgHelper.blockFormats.Count : 0;
	var fArray = new Array();
	var oDropDown = {1}.createDropDownListAt(""4"");
	oDropDown.setAttribute(""id"", ""FormatList"");
  
  if(typeof(dlgHelper.blockFormats)=='object')
  {{
	  for (i = 1; i < dlgHelper.blockFormats.Count; i++)
	  {{
		  fArray[i] = dlgHelper.blockFormats(i);
	  }}
  }}
  else
  {{
    fArray = new Array('','Normal','Formatted','Address','Heading 1','Heading 2','Heading 3','Heading 4','Heading 5','Heading 6','Numbered List','Bulleted List','Directory List','Menu List','Definition Term','Definition');
  }}

  for (i=1;i<fArray.length;i++)
	{{
		if(typeof(dlgHelper.blockFormats)=='object') fArray[i] = dlgHelper.blockFormats(i);
		var aOptions = oDropDown.getOptions();
		var oOption = document.createElement(""OPTION"");
		aOptions.add(oOption);
		oOption.text = fArray[i];
		oOption.value = i;
	}}

	oDropDown.setAttribute(""onchange"", {0}ChangeFormat);
}}

function {0}ChangeFormat()
{{
	var sSelected = {1}.getItem(4).getOptions().item({1}.getItem(4).getAttribute(""selectedIndex""));
	document.execCommand(""FormatBlock"", false, sSelected.text);
}}

function {0}ChangeFontSize()
{{
	var sSelected = {1}.getItem(5).getOptions().item({1}.getItem(5).getAttribute(""selectedIndex""));
	document.execCommand(""FontSize"", false, sSelected.value);
}}

function ColorPicker(oldColor)
{{
  // figure our optimal window placement for popup dialog
  var posX    = event.screenX;
  var posY    = event.screenY + 20;
  var screenW = screen.width;                                 // screen size
  var screenH = screen.height - 20;                           // take taskbar into account
  if (posX + 232 > screenW) 
  {{ 
    posX = posX - 232 - 40; 
  }}       // if mouse too far right
  if (posY + 164 > screenH) 
  {{ 
    posY = posY - 164 - 80; 
  }}       // if mouse too far down
  var wPosition   = 'dialogLeft:' +posX+ '; dialogTop:' +posY;

  //var oldcolor = _dec_to_rgb(editdoc.queryCommandValue(cmdID));
  var newcolor = showModalDialog('{16}/DHTMLEditor/select_color.html'
    ,oldColor
    ,'dialogWidth:238px; dialogHeight: 187px; '
    + 'resizable: no; help: no; status: no; scroll: no; '
    + wPosition);
  return newcolor;
/*
  if (newcolor != null) 
  {{ 
    editdoc.execCommand(cmdID, false, '#' + newcolor); 
  }}
*/
}}  
function {0}ForeColorDialog()
{{
	var sColor = null;
/*
  //var cDialog = document.all.cDialog;
	cDialog.CancelError = true;
	cDialog.Flags = 1;
	if ({0}sInitForeColor == null)
		cDialog.Color = 0;
	else
		cDialog.Color = {0}sInitForeColor
	try
	{{
		cDialog.ShowColor();
		sColor = cDialog.Color;
		var szColor = sColor.toString(16);
		if (szColor.length < 6)
		{{
			var sTempString = ""000000"".substring(0, 6 - szColor.length);
			szColor = sTempString.concat(szColor);
		}}
		document.execCommand(""ForeColor"", false, sColor);
		{0}sInitForeColor = sColor;
	}}
	catch(e) {{}}
*/
  sColor = ColorPicker('#ffffff');
  document.execCommand(""ForeColor"", false, sColor);
	{3}.focus();
}}

function {0}BackColorDialog()
{{
  //var cDialog = document.all.cDialog;
	var sColor = null;
/*
	cDialog.CancelError = true;
	cDialog.Flags = 1;
	if ({0}sInitBackColor == null)
		cDialog.Color = 0;
	else
		cDialog.Color = {0}sInitBackColor
	try
	{{
		cDialog.ShowColor();
		sColor = cDialog.Color;
		var szColor = sColor.toString(16);
		if (szColor.length < 6)
		{{
			var sTempString = ""000000"".substring(0, 6 - szColor.length);
			szColor = sTempString.concat(szColor);
		}}
		document.execCommand(""BackColor"", false, sColor);
		{0}sInitBackColor = sColor;
	}}
	catch(e) {{}}
	{3}.focus();
*/
  sColor = ColorPicker('#ffffff');
  document.execCommand(""BackColor"", false, sColor);
	{3}.focus();
}}

function {0}NewDocument()
{{
	if(confirm('Chcete opravdu vymazat obsah aktualního dokumentu.'))
  {{
    {3}.innerHTML = """";
	  {3}.focus();
  }}
}}

function {0}ChangeDesignHTMLView()
{{
  var contToDisable = document.all['{14}'];
  var buttonToDisable = document.all['{15}'];

  if({3}.dataFormatAs == 'text')
  {{
    {9}.getItem(0).setAttribute('style', 'color:buttontext;padding:1px;border:solid 1px buttonface;');    
    {3}.dataFormatAs = 'html';
    {3}.innerHTML = {3}.innerText;
    {0}EnableToolBar({1});
    {0}EnableToolBar({2});
    if(contToDisable)
    {{
      contToDisable.disabled = false;
    }}
    if(buttonToDisable)
    {{
      buttonToDisable.disabled = false;
    }}
  }}
  else
  {{
    {9}.getItem(0).setAttribute('style', 'BORDER-RIGHT: buttonhighlight 1px solid;BORDER-TOP: buttonshadow 1px solid;BORDER-LEFT: buttonshadow 1px solid;BORDER-BOTTOM: buttonhighlight 1px solid;BACKGROUND-COLOR:buttonface;');
    {3}.dataFormatAs = 'text';
    {3}.innerText = {3}.innerHTML;
    {0}DisableToolbar({1});
    {0}DisableToolbar({2});
    if(contToDisable)
    {{
      contToDisable.disabled = true;
    }}
    if(buttonToDisable)
    {{
      buttonToDisable.disabled = true;
    }}
  }}
  document.recalc(true);
  {3}.normalize();
}}

function {0}ChangeVisibilityIfDesignHTMLView(isDisabled)
{{
  //{0}ChangeToolBarItemVisibility(,isDisabled);
}}

function {0}ChangeToolBarItemVisibility(toolBarItem,isDisabled)
{{
  var Item = toolBarItem;
  if(isDisabled)
  {{
    if(Item.getAttribute('onclick') != null)
    {{
      Item.setAttribute('onclickbackup', Item.getAttribute('onclick'));
      Item.setAttribute('onclick', null);
    }}
    Item.setAttribute('disabled', true);
    ToolBar.style.filter = 'alpha(opacity=25)';
  }}
  else
  {{
    if(Item.getAttribute('onclickbackup') != null)
    {{
      Item.setAttribute('onclick', Item.getAttribute('onclickbackup'));
    }}
    Item.setAttribute('disabled', false);
    ToolBar.style.filter = '';
  }}
}}

function {0}InsertImage() 
{{
  var ModalDialogWidth =  740;
  var ModalDialogHeight = 355;
  var Image;
  var selection;
  var ImageProperties
  var ParentElement
  var InnerDocument = {3}.document;

  var ThImageWidth = 200;
  var ThImageHeight = 200;
  
  selection = InnerDocument.selection.createRange();
  ImageProperties = null;
  
  switch(InnerDocument.selection.type)
  {{
      case 'None':
      case 'Text':
      {{
        // This reduces the selection to just the insertion
        // point. The parentElement method will then return the 
        // element directly under the mouse pointer.
        selection.collapse;
        break;
      }}
  
      case 'Control':
      {{
        // A form or image is selected. The commonParentElement 
        // will return the site selected element.
        ParentElement = selection.commonParentElement();
          
          //Zda je vybrany element obrazek
        if(ParentElement.tagName.toUpperCase() == 'IMG')
        {{
          ImageProperties = ParentElement;
                    
          //Uprava sirky dialogoveho okna pro editaci obrazku
          if(ImageProperties.width > ThImageWidth)
          {{
            //width += (ImageProperties.width - ThImageWidth);
          }}

          //Uprava vysky dialogoveho okna pro editaci obrazku
          if(ImageProperties.height > ThImageHeight)
          {{
            //height += (ImageProperties.height - ThImageHeight);
          }}
        }}  
        else  //Element neni obrazek
        {{
          alert('Zde není možno vložit obrázek!!!');
          return false;
        }}
        break;
      }}
    }}

    Image = OpenDialogWindow('{16}/DHTMLeditor/ModalDialog.aspx?FrameTitle={7}&FrameURL={8}', ImageProperties, ModalDialogWidth , ModalDialogHeight);
  
    if((typeof(Image) != 'undefined') && (ImageProperties == null)) //Byl uploadovan novy obrazek
    {{
      selection.pasteHTML(Image);
    }}
    else if((typeof(Image) != 'undefined') && (ImageProperties != null))  //Editace vybraneho obrazku
    {{
      ImageProperties = Image;
    }}
    
}}

function OpenDialogWindow(URL, dialogProperties, modalDialogWidth , modalDialogHeight)
{{
  var ReturnParams = window.showModalDialog(URL + '&tabid={17}',dialogProperties,'dialogHeight:' + modalDialogHeight + 'px; dialogWidth:' + modalDialogWidth + 'px; edge: Raised; center: Yes; help: No; resizable: No; status: No;scroll: No');
  return ReturnParams;
}}

function {0}AddLink()
{{
  //document.execCommand('CreateLink');  

  var ModalDialogWidth =  500;
  var ModalDialogHeight = 140;
  var Anchor;
  var AnchorProperties = null;
  var selection;
  var ParentElement;
  var InnerDocument = {3}.document;

  selection = InnerDocument.selection.createRange();
  
  switch(InnerDocument.selection.type)
  {{
      case 'None':
      case 'Text':
      {{
        // This reduces the selection to just the insertion
        // point. The parentElement method will then return the 
        // element directly under the mouse pointer.
        ParentElement = selection.parentElement();

        if(ParentElement.tagName.toUpperCase() == 'A')
        {{
          AnchorProperties = ParentElement;
        }}  

        selection.collapse;
        break;
      }}
  
      case 'Control':
      {{
        // A form or image is selected. The commonParentElement 
        // will return the site selected element.
        ParentElement = selection.commonParentElement();
        
        //Zda je vybrany element obrazek
        if(ParentElement.tagName.toUpperCase() == 'IMG')
        {{
          if(ParentElement.parentElement)
          {{
            ParentElement = ParentElement.parentElement;
            if(ParentElement.tagName.toUpperCase() == 'A')
            {{
              AnchorProperties = ParentElement;
            }}
          }}
        }}  
        else  //Element neni obrazek
        {{
          alert('Zde není možno vložit odkaz!!!');
          return false;
        }}
        break;
      }}
    }}

    Anchor = OpenDialogWindow('{16}/DHTMLeditor/ModalDialog.aspx?FrameTitle={10}&FrameURL={11}', AnchorProperties, ModalDialogWidth , ModalDialogHeight)
  
    if((typeof(Anchor) != 'undefined') && (AnchorProperties == null)) //Novy odkaz
    {{
      NewAnchor = document.createElement('A');
      NewAnchor.href = Anchor.href;
      NewAnchor.target = Anchor.target  

      if(InnerDocument.selection.type != 'Control')
      {{
        Anchor = '<A href=""' + NewAnchor.href + '"" target=""' + NewAnchor.target + '"">' + selection.htmlText + '</A>';
        selection.pasteHTML(Anchor);
      }}
      else
      {{
        ParentElement = selection.commonParentElement();
        ParentElement.applyElement(NewAnchor);
      }}
    }}
    else if((typeof(Anchor) != 'undefined') && (AnchorProperties != null))  //Editace vybraneho odkazu
    {{
      AnchorProperties = Anchor;
    }}
}}

function {0}RemoveLink()
{{
  document.execCommand('UnLink');
}}

function {0}OpenDocument()
{{
  var ModalDialogWidth =  500;
  var ModalDialogHeight = 140;
  var DocumentContent;
  var selection;
  var ParentElement
  var InnerDocument = {3}.document;

  selection = InnerDocument.selection.createRange();
  
  switch(InnerDocument.selection.type)
  {{
      case 'None':
      case 'Text':
      {{
        // This reduces the selection to just the insertion
        // point. The parentElement method will then return the 
        // element directly under the mouse pointer.
        ParentElement = selection.parentElement();
        selection.collapse;
        break;
      }}
  
      case 'Control':
      {{
        // A form or image is selected. The commonParentElement 
        // will return the site selected element.
        alert('Zde není možno vložit obsah dokumentu!!!');
        return false;
      }}
    }}

    DocumentContent = OpenDialogWindow('{16}/DHTMLeditor/ModalDialog.aspx?FrameTitle={12}&FrameURL={13}', null, ModalDialogWidth , ModalDialogHeight)
  
    if((typeof(DocumentContent) == 'string'))
    {{
      if(DocumentContent.length>0)
      {{
        selection.pasteHTML(DocumentContent);
      }}
    }}
}}

</script>
";
            // Registered under this.ClientID, so each editor instance adds its own block once.
            // Placeholder map: 0 prefix, 1–2 toolbars, 3 div, 4–5 hidden fields, 6 form, 7–8 image
            // dialog, 9 toggle toolbar, 10–11 link dialog, 12–13 document dialog, 14–15 disabled
            // control and button, 16 base URL, 17 tab id, 18 end marker. The current query string
            // is forwarded to each dialog page. A null id argument is rendered as empty.
            this.Page.RegisterClientScriptBlock(this.ClientID, string.Format(strScriptCode, this.ClientID, oToolbar1.ClientID, oToolbar2.ClientID, oDiv.ClientID, oHiddenHtml.ClientID, oHiddenText.ClientID, parentFormId, System.Web.HttpUtility.UrlEncode("Nahrání obrázku"), EncodeUrlValue("InsertImage.aspx?PathToUploadFolder=" + _UploadFolderPath + "&" + this.Request.QueryString), this.oToolbar3.ClientID, System.Web.HttpUtility.UrlEncode("Vložení odkazu"), EncodeUrlValue("InsertAnchor.aspx?PathToUploadFolder=" + _UploadFolderPath + "&" + this.Request.QueryString), System.Web.HttpUtility.UrlEncode("Vložení obsahu dokumentu"), EncodeUrlValue("InsertDocumentContent.aspx?" + this.Request.QueryString), DisableControlId, DisableButtonId, Functions.GetCurrentFullURL, EncodeUrlValue(Request["TabId"]), EndMark));
        }
    }
}
