<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AssignHQsToPerson" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="Firms" Src="~/DesktopModules/Contacts/Firms.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="cl" Namespace="Ixleria.Torlafen.Contacts.WebControls" Assembly="Dorledex" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<asp:Label id="LabelStep" runat="server" CssClass="Head"><%= _["CONTACTS_AssignHQsToPerson_Step"] %></asp:Label>
	<asp:Panel id="PanelForPersonWizard" runat="server" Visible="false" CssClass="Normal">
		<cl:ContactLabel id="IxleriaContactLabelWizzardCreatePerson" runat="server" Visible="false" />
		<asp:LinkButton id="LinkButtonCreatePersonPreviousStep" runat="server" Text='<%# _["CONTACTS_AssignHQsToPerson_PreviousStep"] %>' />
		<asp:LinkButton id="LinkButtonCreatePersonFinish" runat="server" Text='<%# _["CONTACTS_AssignHQsToPerson_Finish"] %>' />
		<asp:LinkButton id="LinkButtonCreatePersonCancel" runat="server" Text='<%# _["CONTACTS_AssignHQsToPerson_Cancel"] %>' />
	</asp:Panel>
	<asp:Panel id="PanelForAssignOnly" runat="server" Visible="false" CssClass="Normal">
		<cl:ContactLabel id="ContactLabelAssignOnly" runat="server" Visible="false" />
		<asp:LinkButton id="AssignButton" runat="server"><%= _["CONTACTS_AssignHQsToPerson_Assign"] %></asp:LinkButton>
		<cc:GoBackButtonControl id="GoBackButtonControl" runat="server" />
	</asp:Panel>
	<uc:Firms id="AllHQs" runat="server" />
</form>
</body>
</html>
