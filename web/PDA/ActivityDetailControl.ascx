<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.PDA.ActivityDetailControl" %>
<table class="Normal">
	<tr><td class="SubHead" colspan="2"><asp:Label id="lblText" runat="server" /></td></tr>
	<tr><td>Typ</td><td><asp:Label id="lblType" runat="server" /></td></tr>
	<tr><td>Zákazník</td><td><asp:Label id="lblCustomer" runat="server" /></td></tr>
	<tr><td>Termín</td><td><asp:Label id="lblFinishDate" runat="server" /></td></tr>
	<tr><td>Priorita</td><td><asp:Label id="lblPriority" runat="server" /></td></tr>
	<tr><td>Hotovo</td><td><asp:Label id="lblPercentCompleted" runat="server" /></td></tr>
	<tr><td colspan="2"><asp:Label id="lblPublicNote" runat="server" /></td></tr>
</table>
