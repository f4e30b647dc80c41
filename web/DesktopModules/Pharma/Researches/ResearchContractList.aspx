<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.Researches.ResearchContractList" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="pharma" TagName="ResearchContractList" Src="~/DesktopModules/Pharma/ResearchContractListControl.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<pharma:ResearchContractList id="ResearchContractList" runat="server" />
</form>
</body>
</html>
