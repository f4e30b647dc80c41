<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.PhoneCallMessage" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="uc" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<%@ Register TagPrefix="uc" TagName="WebServiceLookup" Src="~/Components/UserControls/WebServiceLookup.ascx" %>
<%@ Register TagPrefix="act" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<%@ Register TagPrefix="crm" TagName="NewPerson" Src="~/DesktopModules/Contacts/EditPersonDetailSmallControl.ascx" %>
<html>
<head><title>CRM</title><link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<table class="Normal">
		<tr><td><%= _["phoneCallMessageForLabelText"] %></td><td colspan="3"><asp:DropDownList id="ContactChooserDropDownList" runat="server" CssClass="NormalTextBox" /></td></tr>
		<tr><td><asp:Label id="ContactDayLabel" runat="server" Text='<%# _["phoneCallMessageCallAcceptedLabelText"] %>' /></td><td><act:DaySelector id="CallAcceptedDayCalendar" runat="server" /></td>
			<td><asp:Label id="CallAcceptedHourLabel" runat="server" Text='<%# _["phoneCallMessageHourLabelText"] %>' /></td><td><uc:LabelEdit id="CallAcceptedHourLabelEdit" runat="server" /></td></tr>
		<tr><td><asp:Label id="CallerLabel" runat="server" Text='<%# _["phoneCallMessageCallerLabelText"] %>' /></td><td colspan="3"><uc:WebServiceLookup id="WebServiceLookupFirms" runat="server" /></td></tr>
		<tr><td></td><td colspan="3" id="PersonContainerCell" style="display: none"><crm:NewPerson id="NewPerson" runat="server" /></td></tr>
		<tr><td><asp:Label id="CallerPhoneNumberLabel" runat="server" Text='<%# _["phoneCallMessageCallerPhoneNumberLabelText"] %>' /></td><td colspan="3"><asp:TextBox id="CallerPhoneNumberTextBox" runat="server" CssClass="NormalTextBox" /></td></tr>
		<tr><td><asp:Label id="CallerMailLabel" runat="server" Text='<%# _["phoneCallMessageCallerMailLabelText"] %>' /></td><td colspan="3"><uc:LabelEdit id="CallerMailLabelEdit" runat="server" /></td></tr>
		<tr><td colspan="4"><asp:CheckBox id="RepeatCallCheckBox" runat="server" /> <%= _["phoneCallMessageRepeatCallLabelText"] %></td></tr>
		<tr><td><asp:Label id="RepeatCallWhenLabel" runat="server" Text='<%# _["phoneCallMessageRepeatCallWhenLabelText"] %>' /></td><td><act:DaySelector id="RepeatCallWhenCalendar" runat="server" /></td>
			<td><asp:Label id="RepeatCallWhenHoursLabel" runat="server" Text='<%# _["phoneCallMessageHourFromLabelText"] %>' /> <uc:LabelEdit id="RepeatCallWhenHoursLabelEdit" runat="server" /></td>
			<td><asp:Label id="RepeatCallWhenHoursLabelTo" runat="server"><%= _["phoneCallMessageHourToLabelText"] %></asp:Label> <uc:LabelEdit id="RepeatCallWhenHoursLabelEditTo" runat="server" /></td></tr>
		<tr><td colspan="4"><asp:CheckBox id="ResponseRequestedCheckBox" runat="server" /> <%= _["phoneCallMessageResponseRequestedLabelText"] %></td></tr>
		<tr><td><asp:Label id="ResponseRequestedWhenLabel" runat="server" Text='<%# _["phoneCallMessageResponseRequestedWhenLabelText"] %>' /></td><td><act:DaySelector id="ResponseRequestedWhenCalendar" runat="server" /></td>
			<td><asp:Label id="ResponseRequestedWhenHoursLabel" runat="server" Text='<%# _["phoneCallMessageHourFromLabelText"] %>' /> <uc:LabelEdit id="ResponseRequestedWhenHoursLabelEdit" runat="server" /></td>
			<td><asp:Label id="ResponseRequestedWhenHoursLabelTo" runat="server"><%= _["phoneCallMessageHourToLabelText"] %></asp:Label> <uc:LabelEdit id="ResponseRequestedWhenHoursLabelEditTo" runat="server" /></td></tr>
		<tr><td colspan="4"><asp:CheckBox id="MeetingRequestedCheckBox" runat="server" /> <%= _["phoneCallMessageMeetingRequestedLabelText"] %></td></tr>
		<tr><td><asp:Label id="MeetingRequestedWhenLabel" runat="server" Text='<%# _["phoneCallMessageMeetingRequestedWhenLabelText"] %>' /></td><td><act:DaySelector id="MeetingRequestedWhenCalendar" runat="server" /></td>
			<td><asp:Label id="MeetingRequestedWhenHoursLabel" runat="server" Text='<%# _["phoneCallMessageHourLabelText"] %>' /> <uc:LabelEdit id="MeetingRequestedWhenHoursLabelEdit" runat="server" /></td>
			<td><%= _["phoneCallMessageMeetingRequestedWhereTextBoxText"] %> <asp:TextBox id="MeetingRequestedWhereTextBox" runat="server" CssClass="NormalTextBox" /></td></tr>
		<tr><td><%= _["phoneCallMessagePriorityLabelText"] %></td><td colspan="3"><asp:DropDownList id="lbPriority" runat="server" CssClass="NormalTextBox" /></td></tr>
		<tr><td><asp:Label id="MessageContentLabel" runat="server" Text='<%# _["phoneCallMessageMessageContentLabelText"] %>' /></td><td colspan="3"><uc:LabelEdit id="MessageContentLabelEdit" runat="server" /></td></tr>
		<tr><td><%= _["phoneCallMessageMessageDetailsLabelText"] %></td><td colspan="3"><cc:TextAreaControl id="MessageDetailsTextArea" runat="server" CssClass="NormalTextBox" TextMode="MultiLine" Rows="5" Columns="60" /></td></tr>
		<tr><td><%= _["phoneCallMessageNoteLabelText"] %></td><td colspan="3"><cc:TextAreaControl id="MessageNoteTextArea" runat="server" CssClass="NormalTextBox" TextMode="MultiLine" Rows="3" Columns="60" /></td></tr>
	</table>
	<asp:CustomValidator id="ValidTimeImputCustomValidator" runat="server" CssClass="NormalRed" Display="Dynamic" ErrorMessage='<%# _["phoneCallMessageInvalidTimeMessage"] %>' />
	<asp:Button id="SaveButton" runat="server" CssClass="CommandButton" Text='<%# _["DEFAULT_Save"] %>' />
	<asp:Button id="StornoButton" runat="server" CssClass="CommandButton" CausesValidation="false" Text='<%# _["CONTACTS_EditPersonDetailControl_Cancel"] %>' />
</form>
</body>
</html>
