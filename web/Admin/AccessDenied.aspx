<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.AccessDeniedPage" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<h2 id="AccessDenied" class="Head"><%= _["PORTAL_AccessDenied"] %></h2>
	<p class="Normal"><%= _["PORTAL_AccessDeniedText"] %></p>
</form>
</body>
</html>
