<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.EditTaskControl" %>
<table class="Normal">
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Subject") %></td><td><asp:TextBox id="txtSubject" runat="server" CssClass="NormalTextBox" Columns="60" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Type") %></td><td><asp:DropDownList id="lbTaskType" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditTaskControl_FinishDate") %></td><td><asp:TextBox id="txtFinishDate" runat="server" CssClass="NormalTextBox" Columns="10" /></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditTaskControl_Priority") %></td><td><asp:DropDownList id="lbPriority" runat="server" CssClass="NormalTextBox"><asp:ListItem Value="0">ASAP</asp:ListItem><asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem></asp:DropDownList></td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditTaskControl_PercentCompleted") %></td><td><asp:TextBox id="txtPercentCompleted" runat="server" CssClass="NormalTextBox" Columns="3" /> %</td></tr>
	<tr><td><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACTIVITIES_EditActivity_Note") %></td><td><asp:TextBox id="txtPublicNote" runat="server" TextMode="MultiLine" Rows="4" Columns="60" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Button id="ButtonSave" runat="server" Text="OK" CssClass="CommandButton" />
