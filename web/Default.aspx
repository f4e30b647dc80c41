<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.WebForm1" %>
<html>
<head><title>CRM</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<div id="ListDiv" runat="server"></div>
</form>
</body>
</html>
