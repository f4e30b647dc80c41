<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AssignPersonsToHQ" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="Persons" Src="~/DesktopModules/Contacts/Persons.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:LinkButton id="ButtonChoosePerson" runat="server" CssClass="CommandButton"><%# _["CONTACTS_AssignPersonsToHQ_ChoosePerson"] %></asp:LinkButton>
	<cc:GoBackButtonControl id="GoBackButtonControl" runat="server" />
	<uc:Persons id="SLCPersonsList" runat="server" />
</form>
</body>
</html>
