<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DHTMLeditor.InsertImage" %>
<html>
<head><title>Nahrání obrázku</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
<script type="text/javascript">
var PicturePreviewName = 'PicturePreview';
var BadPicture = true;
var TextBoxImageAltName, DropDownListImageAlignName, TextBoxImageBorderName, TextBoxImageWidthName, TextBoxImageHeightName, TextBoxImageVspaceName, TextBoxImageHspaceName;
var ChooseExistingPictureButtonName = 'ChooseExistingPicture';
function InitPage()
{
  TextBoxImageAltName = 'TextBoxImageAlt'; DropDownListImageAlignName = 'DropDownListImageAlign'; TextBoxImageBorderName = 'TextBoxImageBorder';
  TextBoxImageWidthName = 'TextBoxImageWidth'; TextBoxImageHeightName = 'TextBoxImageHeight'; TextBoxImageVspaceName = 'TextBoxImageVspace'; TextBoxImageHspaceName = 'TextBoxImageHspace';
  document.images[PicturePreviewName].onload = function() { BadPicture = false; };
  document.body.style.visibility = 'visible';
}
function encodeHTMLQuotes(s) { return s.replace(/"/g, '&quot;'); }
function ShowExisting(show) { document.all['ExistingPictures'].style.display = show ? '' : 'none'; document.all['UploadPicture'].style.display = show ? 'none' : ''; }
</script>
</head>
<body id="BODY" runat="server">
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<input type="hidden" id="PathToUploadFolder" runat="server" />
<span class="Normal">Kategorie</span> <asp:DropDownList id="DropDownListCategories" runat="server" AutoPostBack="true"><asp:ListItem Value="">Obrázky</asp:ListItem></asp:DropDownList>
<input type="button" name="ChooseExistingPicture" value="Vybrat existující" class="CommandButton" onclick="ShowExisting(true)" /> <input type="button" value="Nahrát nový" class="CommandButton" onclick="ShowExisting(false)" />
<div id="ExistingPictures">
	<iframe id="ImagesList" runat="server" width="100%" height="150" frameborder="1"></iframe>
	<span id="PicturePath" class="Normal"></span><br /><img name="PicturePreview" id="PicturePreview" src="../images/PortalCss/spacer.gif" alt="" />
	<asp:Image id="ImagePreview" runat="server" Visible="false" />
	<input type="button" name="InserSelectedPicture" value="Vložit vybraný" class="CommandButton" disabled="disabled" onclick="InsertSelectedImage()" />
</div>
<div id="UploadPicture" style="display:none">
	<input type="file" id="InputFilePicture" runat="server" /> <asp:Button id="ButtonUploadFile" runat="server" Text="Nahrát a vložit" CssClass="CommandButton" />
</div>
<asp:Label id="LabelUploadError" runat="server" Visible="false" CssClass="NormalRed" />
<table class="Normal">
	<tr><td>Popis</td><td><asp:TextBox id="TextBoxImageAlt" runat="server" CssClass="NormalTextBox" /></td><td>Zarovnání</td><td><asp:DropDownList id="DropDownListImageAlign" runat="server"><asp:ListItem Value=""></asp:ListItem></asp:DropDownList></td></tr>
	<tr><td>Okraj</td><td><asp:TextBox id="TextBoxImageBorder" runat="server" Columns="4" /></td><td>Šířka</td><td><asp:TextBox id="TextBoxImageWidth" runat="server" Columns="4" /></td></tr>
	<tr><td>Výška</td><td><asp:TextBox id="TextBoxImageHeight" runat="server" Columns="4" /></td><td>Mezera svislá / vodorovná</td><td><asp:TextBox id="TextBoxImageVspace" runat="server" Columns="4" /> <asp:TextBox id="TextBoxImageHspace" runat="server" Columns="4" /></td></tr>
</table>
</form>
</body>
</html>
