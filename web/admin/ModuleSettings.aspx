<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Admin.ModuleSettingsPage" %>
<%@ Register TagPrefix="crm" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Normal" cellpadding="3">
	<tr><td colspan="2" class="Head"><asp:Label id="LabelModuleTitle" runat="server">Nastavení modulu</asp:Label> <asp:Label id="moduleType" runat="server" /></td></tr>
	<asp:Repeater id="repNames" runat="server">
		<ItemTemplate><tr><td><asp:Label id="lblCultureName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Name") %>' /></td>
		<td><asp:Label id="lblEdit" runat="server" /><crm:LabelEdit id="moduleTitle" runat="server" /></td></tr></ItemTemplate>
	</asp:Repeater>
	<tr><td>Doba v mezipaměti (s)</td><td><asp:TextBox id="cacheTime" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Zobrazit titulek</td><td><asp:CheckBox id="CheckboxShowModuleTitle" runat="server" /></td></tr>
	<tr><td>Mobilní zařízení</td><td><asp:CheckBox id="showMobile" runat="server" /></td></tr>
	<tr><td>Upravovat</td><td><asp:CheckBoxList id="authEditRoles" runat="server" RepeatDirection="Horizontal" /></td></tr>
	<tr><td>Prohlížet</td><td><asp:CheckBoxList id="ModuleInstanceAccessAuthorizeRoles" runat="server" RepeatDirection="Horizontal" /></td></tr>
	<tr id="disabledRow" runat="server"><td>Role typu</td><td><asp:CheckBoxList id="authRoles" runat="server" RepeatDirection="Horizontal" /></td></tr>
	<tr id="disabledRowRecNumber" runat="server"><td>Počet záznamů</td><td><asp:CheckBox id="CheckBoxAllRecords" runat="server" Checked="true" AutoPostBack="true" Text="vše" />
		<asp:TextBox id="TextBoxRecordsNumber" runat="server" Enabled="false" CssClass="NormalTextBox" />
		<asp:RangeValidator id="RangeValidatorForRecNumber" runat="server" ControlToValidate="TextBoxRecordsNumber" Type="Integer" MinimumValue="1" MaximumValue="1000" Display="Dynamic" CssClass="NormalRed" ErrorMessage="1 - 1000" /></td></tr>
	<tr id="DocumentsFolderTableRow" runat="server" visible="false"><td colspan="2"></td></tr>
	<tr><td colspan="2"><asp:CustomValidator id="PermissionConflictsCustomValidator" runat="server" Display="Dynamic" CssClass="NormalRed" />
		<asp:LinkButton id="AutoRepairRightsLinkButton" runat="server" CssClass="CommandButton" Visible="false" CausesValidation="false">Opravit práva</asp:LinkButton></td></tr>
</table>
<asp:LinkButton id="ApplyButton" runat="server" CssClass="CommandButton">Uložit</asp:LinkButton>
<asp:LinkButton id="cancelBtn" runat="server" CssClass="CommandButton" CausesValidation="false">Zpět</asp:LinkButton>
</form>
</body>
</html>
