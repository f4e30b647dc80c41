<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DHTMLeditor.InsertDocumentContent" %>
<html>
<head><title>Vložení obsahu dokumentu</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body id="HTMLBody" runat="server">
<form id="Form1" method="post" enctype="multipart/form-data" runat="server">
<span class="Normal">Soubor (.txt, .htm, .html)</span> <input type="file" id="HTMLInputFileDocumentContent" runat="server" />
<asp:Button id="ButtonGetContent" runat="server" Text="Vložit" CssClass="CommandButton" />
<asp:Label id="LabelError" runat="server" Visible="false" CssClass="NormalRed" />
<textarea id="TextAreaReturnContent" runat="server" style="display:none"></textarea>
</form>
</body>
</html>
