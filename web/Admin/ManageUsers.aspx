<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.Admin.ManageUsers" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<h2 class="Head">Uživatelé</h2>
	<p class="Normal">Uživatele a jejich role spravuje správce v programu CRMS3 Manager.</p>
</form>
</body>
</html>
