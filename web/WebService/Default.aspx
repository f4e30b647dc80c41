<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebService._Default" %>
<html>
<head><title>WebService</title></head>
<body>
<form id="Form1" method="post" runat="server">
</form>
</body>
</html>
