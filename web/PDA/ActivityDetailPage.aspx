<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.PDA.ActivityDetailPage" %>
<%@ Register TagPrefix="pda" TagName="ActivityDetail" Src="~/PDA/ActivityDetailControl.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<pda:ActivityDetail id="ActivityDetailCtrl" runat="server" />
</form>
</body>
</html>
