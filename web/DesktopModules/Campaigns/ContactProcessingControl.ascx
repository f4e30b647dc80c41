<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ContactProcessingControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="uc" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<%@ Register TagPrefix="uc" TagName="Firms" Src="~/DesktopModules/Contacts/Firms.ascx" %>
<div id="Toolbar" runat="server" class="Toolbar">
	<asp:Button id="btnSave" runat="server" CssClass="CommandButton" Text='<%# _["CAMPAIGNS_ContactProcessingControl_Save"] %>' />
	<asp:Button id="btnSaveAndNext" runat="server" CssClass="CommandButton" Text='<%# _["CAMPAIGNS_ContactProcessingControl_SaveAndNext"] %>' />
	<asp:Button id="GoBackButton" runat="server" CssClass="CommandButton" CausesValidation="false" Text='<%# _["CAMPAIGNS_ContactProcessingControl_Back"] %>' />
</div>
<div id="Content" runat="server">
<asp:Label id="lblHead" runat="server" CssClass="SubHead" />
<asp:CustomValidator id="PageValidator" runat="server" CssClass="NormalRed" Display="Dynamic" />
<table class="Normal" cellpadding="3">
	<tr id="DuplicatesRow" runat="server">
		<td colspan="2"><asp:CheckBox id="MapToExistingContact" runat="server" Text='<%# _["CAMPAIGNS_ContactProcessingControl_MapToExistingContact"] %>' /></td>
	</tr>
	<tr id="Tr2" runat="server"><td colspan="2"><uc:Firms id="DuplFirms" runat="server" /></td></tr>
	<tr><td><%= _["CAMPAIGNS_ContactProcessingControl_SaveAsType"] %></td><td><asp:DropDownList id="SaveAsType" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= _["CAMPAIGNS_ContactProcessingControl_Manager"] %></td><td><asp:DropDownList id="ManagerDropDown" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr id="BORow" runat="server"><td colspan="2"><asp:CheckBox id="CreateSoldActivity" runat="server" /><%= _["CAMPAIGNS_ContactProcessingControl_CreateBusinessOpportunity"] %></td></tr>
	<tr id="Tr1" runat="server"><td><%= _["CAMPAIGNS_ContactProcessingControl_Product"] %></td><td><asp:DropDownList id="ProductDropDown" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr id="TaskRow" runat="server"><td colspan="2"><asp:CheckBox id="CreateTask" runat="server" /><%= _["CAMPAIGNS_ContactProcessingControl_CreateTask"] %></td></tr>
	<tr id="TaskActivityRow" runat="server">
		<td><asp:Label id="lblDeadLine" runat="server" Text='<%# _["CAMPAIGNS_ContactProcessingControl_DeadLine"] %>' /></td>
		<td>
			<uc:DaySelector id="dsDeadLine" runat="server" /><br />
			<cc:TextAreaControl id="TaskText" runat="server" TextMode="MultiLine" Rows="3" Columns="50" CssClass="NormalTextBox" />
			<asp:RequiredFieldValidator id="reqTaskText" runat="server" ControlToValidate="TaskText" Display="Dynamic" CssClass="NormalRed" ErrorMessage='<%# _["CAMPAIGNS_ContactProcessingControl_TaskTextNotValid"] %>' />
			<asp:RequiredFieldValidator id="reqTaskTextStar" runat="server" ControlToValidate="TaskText" Display="Dynamic" CssClass="NormalRed" ErrorMessage="*" />
		</td>
	</tr>
</table>
</div>
