<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.MergeContactsPage" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="MergeContactsContact" Src="~/DesktopModules/Contacts/MergeContactsContact.ascx" %>
<html>
<head>
	<title><%= Title %></title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<h2 class="Head"><asp:Literal id="litTitle" runat="server" /></h2>
	<table class="Normal">
		<tr id="TrAssignedContactInfo" runat="server">
			<td valign="top"><uc:MergeContactsContact id="contactLeft" runat="server" /></td>
			<td valign="top"><uc:MergeContactsContact id="contactRight" runat="server" /></td>
		</tr>
	</table>
	<asp:Label id="lblNote" runat="server" CssClass="Normal" /><br />
	<asp:Button id="MergeContactsButton" runat="server" CssClass="CommandButton" />
	<asp:Button id="ButtonStorno" runat="server" CssClass="CommandButton" CausesValidation="false" />
</form>
</body>
</html>
