<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.AddLicense" %>
<%@ Register TagPrefix="crm" TagName="AboutHeader" Src="~/AboutHeader.ascx" %>
<%@ Register TagPrefix="crm" TagName="StackTrace" Src="~/ErrorPages/StackTraceControl.ascx" %>
<html>
<head>
	<title><%= _["ADDLICENSE_Title"] %></title>
	<link rel="stylesheet" type="text/css" href="Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<asp:Image id="imgLogo" runat="server" />
	<crm:AboutHeader id="AboutHeader" runat="server" />
	<h2 class="Head"><%= _["ADDLICENSE_Title"] %></h2>
	<p class="Normal"><%= _["ADDLICENSE_Text"] %></p>
	<asp:TextBox id="TextBoxLicense" runat="server" TextMode="MultiLine" Rows="10" Columns="80" />
	<asp:CustomValidator id="CustomValidatorLicense" runat="server" CssClass="Error" Display="Dynamic" EnableClientScript="false" />
	<div id="DivError" runat="server" class="Error"><crm:StackTrace id="StactTrace" runat="server" /></div>
	<p>
		<asp:Button id="ButtonAddLicense" runat="server" Text='<%# _["ADDLICENSE_Add"] %>' />
		<asp:Button id="ButtonStorno" runat="server" CausesValidation="false" Text='<%# _["ADDLICENSE_Cancel"] %>' />
	</p>
</form>
</body>
</html>
