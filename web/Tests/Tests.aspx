<%@ Page Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.Tests.Tests" %>
<html>
<head>
	<title>Tests</title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
	<form id="Form1" method="post" runat="server">
		<asp:Button id="InvoicingTest" runat="server" CssClass="button" Text="InvoicingTest" />
	</form>
</body>
</html>
