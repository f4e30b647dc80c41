<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.Researches.ResearchesContractEdit" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<table class="Normal">
		<tr><td><%= ASPNetPortal._.__["PHARMA_ResearchesContractEdit_Name"] %></td><td><asp:TextBox id="TextBoxContractName" runat="server" Columns="60" /></td></tr>
		<tr><td><%= ASPNetPortal._.__["PHARMA_ResearchesContractEdit_Content"] %></td><td><asp:TextBox id="TextBoxContent" runat="server" TextMode="MultiLine" Columns="60" Rows="12" /></td></tr>
		<tr><td></td><td><asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" /> <asp:Label id="LabelError" runat="server" CssClass="NormalRed" EnableViewState="false" /></td></tr>
	</table>
</form>
</body>
</html>
