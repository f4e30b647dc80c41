<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.EditEventSmallControl" %>
<table class="Normal">
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Subject") %></td><td><asp:TextBox id="txtSubject" runat="server" CssClass="NormalTextBox" Columns="40" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Type") %></td><td><asp:DropDownList id="lbActivityType" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditEventControl_Date") %></td><td><asp:TextBox id="txtDate" runat="server" CssClass="NormalTextBox" Columns="10" />
		<asp:CheckBox id="checkWholeDay" runat="server" AutoPostBack="True" /> <%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditEventControl_WholeDay") %></td></tr>
	<tr><td><asp:Label id="lblTime" runat="server" Text='<%# _["ACTIVITIES_EditEventSmallControl_Time"] %>' /></td><td><asp:Label id="lblTimeFrom" runat="server" Text='<%# _["ACTIVITIES_EditEventSmallControl_TimeFrom"] %>' /> <asp:TextBox id="txtStartTime" runat="server" CssClass="NormalTextBox" Columns="5" />
		<asp:Label id="lblDuration" runat="server" Text='<%# _["ACTIVITIES_EditEventSmallControl_Duration"] %>' /> <asp:DropDownList id="lbDuration" runat="server" CssClass="NormalTextBox"><asp:ListItem Value="" /><asp:ListItem Value="15">15 min</asp:ListItem><asp:ListItem Value="30">30 min</asp:ListItem><asp:ListItem Value="60">60 min</asp:ListItem><asp:ListItem Value="90">90 min</asp:ListItem><asp:ListItem Value="120">120 min</asp:ListItem></asp:DropDownList></td></tr>
	<tr><td><asp:Label id="lblFrom" runat="server" /></td><td><asp:Label id="lblTimeTo" runat="server" Text='<%# _["ACTIVITIES_EditEventSmallControl_TimeTo"] %>' /> <asp:TextBox id="txtFinishTime" runat="server" CssClass="NormalTextBox" Columns="5" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditEventControl_Location") %></td><td><asp:TextBox id="txtLocation" runat="server" CssClass="NormalTextBox" Columns="40" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Note") %></td><td><asp:TextBox id="txtPublicNote" runat="server" TextMode="MultiLine" Rows="3" Columns="40" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" Text="OK" CssClass="CommandButton" />
