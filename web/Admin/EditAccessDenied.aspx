<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.Admin.EditAccessDenied" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<h2 class="Head">Úpravy odepřeny</h2>
	<p class="Normal">K úpravám této stránky nebo modulu nemáte oprávnění. Požádejte správce aplikace o přidělení role.</p>
</form>
</body>
</html>
