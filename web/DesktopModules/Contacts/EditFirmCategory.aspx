<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.EditFirmCategory" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="crm" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<table class="Normal">
		<tr><td><%= _["CONTACTS_EditFirmCategory_Code"] %></td><td><crm:LabelEdit id="LabelEditCode" runat="server" Required="true" />
			<asp:CustomValidator id="CustomValidatorCode" runat="server" Display="Dynamic" CssClass="NormalRed" /></td></tr>
		<tr><td><%= _["CONTACTS_EditFirmCategory_Description"] %></td><td><asp:TextBox id="TextBoxDescription" runat="server" MaxLength="200" CssClass="NormalTextBox" /></td></tr>
		<tr><td><%= _["CONTACTS_EditFirmCategory_Color"] %></td><td><asp:TextBox id="TextBoxColor" runat="server" MaxLength="50" CssClass="NormalTextBox" /></td></tr>
		<tr><td><%= _["CONTACTS_EditFirmCategory_IsActive"] %></td><td><asp:CheckBox id="CheckBoxIsActive" runat="server" Checked="true" /></td></tr>
	</table>
	<asp:Button id="btnSave" runat="server" CssClass="CommandButton" />
	<asp:Button id="btnDelete" runat="server" CssClass="CommandButton" CausesValidation="false" />
	<asp:Button id="btnStorno" runat="server" CssClass="CommandButton" CausesValidation="false" />
</form>
</body>
</html>
