<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DHTMLEditor.HtmlEditorWebControl" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<ie:Toolbar id="oToolbar1" runat="server">
	<ie:ToolbarButton id="TButtonNewDoc" runat="server" ToolTip="Nový" /><ie:ToolbarButton id="TButtonOpenDoc" runat="server" ToolTip="Vložit obsah dokumentu" /><ie:ToolbarSeparator runat="server" /><ie:ToolbarSeparator runat="server" />
	<ie:ToolbarButton id="TButtonBold" runat="server" ToolTip="Tučně" /><ie:ToolbarButton id="TButtonItalic" runat="server" ToolTip="Kurzíva" /><ie:ToolbarButton id="TButtonUnderline" runat="server" ToolTip="Podtržení" /><ie:ToolbarButton id="TButtonStrikethrough" runat="server" ToolTip="Přeškrtnutí" /><ie:ToolbarSeparator runat="server" />
	<ie:ToolbarButton id="TButtonSuperscript" runat="server" ToolTip="Horní index" /><ie:ToolbarButton id="TButtonSubscript" runat="server" ToolTip="Dolní index" />
</ie:Toolbar>
<ie:Toolbar id="oToolbar2" runat="server">
	<ie:ToolbarButton id="TButtonCut" runat="server" ToolTip="Vyjmout" /><ie:ToolbarButton id="TButtonCopy" runat="server" ToolTip="Kopírovat" /><ie:ToolbarButton id="TButtonPaste" runat="server" ToolTip="Vložit" /><ie:ToolbarSeparator runat="server" />
	<ie:ToolbarButton id="TButtonUndo" runat="server" ToolTip="Zpět" /><ie:ToolbarButton id="TButtonRedo" runat="server" ToolTip="Znovu" /><ie:ToolbarSeparator runat="server" />
	<ie:ToolbarButton id="TButtonNumberlist" runat="server" ToolTip="Číslování" /><ie:ToolbarButton id="TButtonBulletlist" runat="server" ToolTip="Odrážky" /><ie:ToolbarButton id="TButtonOutdent" runat="server" ToolTip="Zmenšit odsazení" /><ie:ToolbarButton id="TButtonIndent" runat="server" ToolTip="Zvětšit odsazení" /><ie:ToolbarSeparator runat="server" />
	<ie:ToolbarButton id="TButtonJustifyLeft" runat="server" ToolTip="Vlevo" /><ie:ToolbarButton id="TButtonJustifyCenter" runat="server" ToolTip="Na střed" /><ie:ToolbarButton id="TButtonJustifyRight" runat="server" ToolTip="Vpravo" /><ie:ToolbarSeparator runat="server" />
	<ie:ToolbarButton id="TButtonFontcolor" runat="server" ToolTip="Barva písma" /><ie:ToolbarButton id="TButtonBackcolor" runat="server" ToolTip="Barva pozadí" /><ie:ToolbarButton id="TButtonImage" runat="server" ToolTip="Obrázek" /><ie:ToolbarButton id="TButtonLink" runat="server" ToolTip="Odkaz" /><ie:ToolbarButton id="TButtonRemove" runat="server" ToolTip="Zrušit odkaz" />
</ie:Toolbar>
<div id="oDiv" runat="server" contenteditable="true" class="Normal" style="border:1px solid #999;height:300px;overflow:auto"></div>
<ie:Toolbar id="oToolbar3" runat="server"><ie:ToolbarButton id="TButtonHTML" runat="server" ToolTip="HTML" /></ie:Toolbar>
<input type="hidden" id="oHiddenHtml" runat="server" /><input type="hidden" id="oHiddenText" runat="server" />
