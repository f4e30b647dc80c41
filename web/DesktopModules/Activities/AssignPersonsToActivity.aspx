<%@ Page Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.AssignPersonsToActivity" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="crm" TagName="Navigation" Src="~/FirmsNavigation.ascx" %>
<%@ Register TagPrefix="uc" TagName="Persons" Src="~/DesktopModules/Contacts/Persons.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<crm:Navigation id="Navigation" runat="server" />
	<cc:Panel id="PanelFunctionButtons" runat="server">
		<asp:Button id="ButtonChoosePerson" runat="server" CssClass="CommandButton" Text='<%# Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_AssignPersonsToActivity_Choose") %>' />
		<asp:Button id="btnStorno" runat="server" CssClass="CommandButton" Text='<%# Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_AssignPersonsToActivity_Cancel") %>' />
	</cc:Panel>
	<uc:Persons id="SLCPersonsList" runat="server" />
</form>
</body>
</html>
