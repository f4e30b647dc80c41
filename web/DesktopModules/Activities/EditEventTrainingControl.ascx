<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.EditEventTrainingControl" %>
<%@ Register TagPrefix="act" TagName="ActivityPersons" Src="~/DesktopModules/Activities/ActivityPersons.ascx" %>
<table class="Normal">
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Subject") %></td><td><asp:TextBox id="txtSubject" runat="server" CssClass="NormalTextBox" Columns="60" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Type") %></td><td><asp:DropDownList id="lbActivityType" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditEventControl_Date") %></td><td><asp:TextBox id="txtDate" runat="server" CssClass="NormalTextBox" Columns="10" />
		<asp:CheckBox id="checkWholeDay" runat="server" AutoPostBack="True" OnCheckedChanged="checkWholeDay_CheckedChanged" /> <%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditEventControl_WholeDay") %></td></tr>
	<tr><td><asp:Label id="lblFrom" runat="server" /></td><td><asp:TextBox id="txtStartTime" runat="server" CssClass="NormalTextBox" Columns="5" /> - <asp:TextBox id="txtFinishTime" runat="server" CssClass="NormalTextBox" Columns="5" />
		<asp:DropDownList id="lbDuration" runat="server" CssClass="NormalTextBox"><asp:ListItem Value="" /><asp:ListItem Value="15">15 min</asp:ListItem><asp:ListItem Value="30">30 min</asp:ListItem><asp:ListItem Value="60">60 min</asp:ListItem><asp:ListItem Value="90">90 min</asp:ListItem><asp:ListItem Value="120">120 min</asp:ListItem></asp:DropDownList></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditEventControl_Location") %></td><td><asp:TextBox id="txtLocation" runat="server" CssClass="NormalTextBox" Columns="60" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Note") %></td><td><asp:TextBox id="txtPublicNote" runat="server" TextMode="MultiLine" Rows="4" Columns="60" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" Text="OK" CssClass="CommandButton" />
<asp:Button id="ButtonAddPersonsToActivity" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_EditEventTraining_AddPersons"] %>' />
<act:ActivityPersons id="aktivityPersonsCtrl" runat="server" />
