<%@ Page Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.SendFeedback" %>
<html>
<head>
	<title><%= ASPNetPortal._.__["SENDFEEDBACK_Title"] %></title>
	<link rel="stylesheet" type="text/css" href="Style/PortalCss.css" />
</head>
<body>
<%-- the feedback goes to the vendor's help desk, with the fields of the error page's report --%>
<form id="FormFeedback" method="post" action="<%= ASPNetPortal.Functions.GetStringFromAppSettings("HelpDeskErrorReportingURL") %>">
	<h2 class="Head"><%= ASPNetPortal._.__["SENDFEEDBACK_Title"] %></h2>
	<table class="Normal">
		<tr><td><%= ASPNetPortal._.__["SENDFEEDBACK_Customer"] %></td><td><%= Server.HtmlEncode(Talteria.CRM.Core.Licensing.License.CurrentLicence.Customer) %></td></tr>
		<tr><td><%= ASPNetPortal._.__["SENDFEEDBACK_Version"] %></td><td><%= Talteria.CRM.Core.Licensing.License.ApplicationVersionFull %></td></tr>
		<tr><td><%= ASPNetPortal._.__["SENDFEEDBACK_LicensedUntil"] %></td><td><%= Talteria.CRM.Core.Licensing.License.CurrentLicence.ExpireDate.ToShortDateString() %></td></tr>
		<tr><td><%= ASPNetPortal._.__["SENDFEEDBACK_Maintenance"] %></td><td><%= GetMaintenance() %></td></tr>
	</table>
	<textarea name="Description" rows="12" cols="70"></textarea>
	<input type="hidden" name="Version" value="<%= Server.HtmlEncode(Talteria.CRM.Core.Licensing.License.ApplicationVersionFull) %>" />
	<input type="hidden" name="UILang" value="<%= System.Threading.Thread.CurrentThread.CurrentUICulture.Name %>" />
	<input type="hidden" name="CName" value="<%= Server.HtmlEncode(Talteria.CRM.Core.Licensing.License.CurrentLicence.Customer) %>" />
	<input type="hidden" name="LDate" value="<%= Talteria.CRM.Core.Licensing.License.CurrentLicence.ExpireDate.ToShortDateString() %>" />
	<input type="hidden" name="MDate" value="<%= GetMaintenance() %>" />
	<input type="hidden" name="UName" value="<%= Server.HtmlEncode(User.Identity.Name) %>" />
	<p><input type="submit" name="submit" value="<%= ASPNetPortal._.__["SENDFEEDBACK_Send"] %>" /></p>
</form>
</body>
</html>
