<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.TestPage" %>
<html>
<head><title>Test</title></head>
<body>
<form id="Form1" method="post" runat="server">
	<p id="TestPage">Test</p>
</form>
</body>
</html>
