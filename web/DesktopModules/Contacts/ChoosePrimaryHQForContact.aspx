<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.ChoosePrimaryHQForContact" %>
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
	<asp:Label id="LabelStep" runat="server" CssClass="Head" Visible="false" />
	<cl:ContactLabel id="IxleriaContactLabel1" runat="server" Visible="false" Text='<%# _["CONTACTS_ChoosePrimaryHQForContact_Contact"] %>' />
	<asp:Label id="LabelEmtyContactHeader" runat="server" Visible="false" Text='<%# _["CONTACTS_ChoosePrimaryHQForContact_NewCenter"] %>' />
	<table class="Normal"><tr>
		<td>
			<asp:Panel id="PanelForAssignOnly" runat="server" Visible="false">
				<asp:Button id="ButtonAssignPrimaryHQ" runat="server" CssClass="CommandButton" Text='<%# _["CONTACTS_ChoosePrimaryHQForContact_Assign"] %>' />
			</asp:Panel>
			<asp:Panel id="PanelForPersonWizard" runat="server" Visible="false">
				<asp:Button id="ButtonCreatePersonPreviousStep" runat="server" CssClass="CommandButton" Text="&lt;&lt;" />
				<asp:Button id="ButtonCreatePersonNextStep" runat="server" CssClass="CommandButton" Text="&gt;&gt;" />
				<asp:Button id="ButtonCreatePersonFinish" runat="server" CssClass="CommandButton" Text="OK" />
			</asp:Panel>
			<asp:Panel id="PanelForCenterWizzard" runat="server" Visible="false">
				<asp:Button id="ButtonCreateCenterNextStep" runat="server" CssClass="CommandButton" Text="&gt;&gt;" />
			</asp:Panel>
			<asp:Panel id="PanelForFirmWizzard" runat="server" Visible="false">
				<asp:Button id="ButtonCreateFirmPreviousStep" runat="server" CssClass="CommandButton" Text="&lt;&lt;" />
				<asp:Button id="ButtonCreateFirmNextStep" runat="server" CssClass="CommandButton" Text="&gt;&gt;" />
				<asp:Button id="ButtonCreateFirmFinish" runat="server" CssClass="CommandButton" Text="OK" />
			</asp:Panel>
		</td>
		<td id="GoBackButtonControl1SpacerTableCell" runat="server">&nbsp;</td>
		<td id="GoBackButtonControl1TableCell" runat="server"><cc:GoBackButtonControl id="Gobackbuttoncontrol1" runat="server" /></td>
		<td id="cancelSpacer" runat="server" visible="false">&nbsp;<cc:GoBackButtonControl id="IxleriaWebControlGoBackButton" runat="server" /></td>
	</tr></table>
	<uc:Firms id="FirmsPrimaryHQs" runat="server" />
</form>
</body>
</html>
