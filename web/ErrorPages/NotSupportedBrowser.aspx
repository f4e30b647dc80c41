<%@ Page Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.UseIE" %>
<html>
<head>
	<title><%= ASPNetPortal._.__["USEIE_Title"] %></title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
	<h2 id="UseIE" class="Head"><%= ASPNetPortal._.__["USEIE_Title"] %></h2>
	<p class="Normal"><%= ASPNetPortal._.__["USEIE_Text"] %></p>
</body>
</html>
