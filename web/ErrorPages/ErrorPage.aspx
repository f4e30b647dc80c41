<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.ErrorPages.ErrorPage" %>
<%@ Register TagPrefix="crm" TagName="ExceptionDetail" Src="~/ErrorPages/ExceptionDetailControl.ascx" %>
<html>
<head>
	<title><%= Dorledex.ErrorPages.ErrorTranslation.GetTranslation("PageTitle") %></title>
	<%= GetHtmlCssLinkTag %>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<img src="<%= GetLogoPath %>" alt="<%= GetApplicationFullName %>" />
	<table cellpadding="4" cellspacing="0">
		<tr>
			<td valign="top"><img src="<%= GetCurrentImagesFolder + "/" + SimpleError.Image %>" alt="" /></td>
			<td valign="top">
				<h2 id="ErrorCaption"><%= SimpleError.Caption %></h2>
				<p id="ErrorDescription"><%= SimpleError.Description %></p>
				<p><%= Dorledex.ErrorPages.ErrorTranslation.GetTranslation("Text1") %></p>
				<% if (SimpleError.UrlRedirect.Length > 0) { %>
				<script type="text/javascript">setTimeout("window.location.href='<%= SimpleError.UrlRedirect %>';", 3000);</script>
				<% } %>
			</td>
		</tr>
	</table>
	<p><asp:LinkButton id="btnReport" runat="server" /><br /><%= Dorledex.ErrorPages.ErrorTranslation.GetTranslation("Text2") %></p>
	<p><a id="SendNotification" href="<%= GetCurrentFullURL %>/ErrorPages/SendNotification.aspx" target="_blank"><%= ASPNetPortal._.__["ERRORPAGES_SendNotification_Title"] %></a></p>
	<h3><%= Dorledex.ErrorPages.ErrorTranslation.GetTranslation("Details") %></h3>
	<crm:ExceptionDetail id="ExceptionDetail" runat="server" />
</form>
</body>
</html>
