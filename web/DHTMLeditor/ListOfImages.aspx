<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DHTMLeditor.ListOfImages" %>
<html>
<head><title>Obrázky</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body style="margin:0">
<form id="Form1" method="post" runat="server">
<asp:Table id="ListOfImagesTable" runat="server" Width="100%" CellSpacing="0" CellPadding="1">
	<asp:TableRow CssClass="ListHeader"><asp:TableCell>Soubor</asp:TableCell><asp:TableCell>Rozměr</asp:TableCell><asp:TableCell>Velikost</asp:TableCell></asp:TableRow>
	<asp:TableRow id="RowImagesNotFound" runat="server" Visible="false"><asp:TableCell ColumnSpan="3" CssClass="Normal">Žádné obrázky nenalezeny.</asp:TableCell></asp:TableRow>
</asp:Table>
</form>
</body>
</html>
