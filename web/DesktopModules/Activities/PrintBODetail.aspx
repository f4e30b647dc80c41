<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Portal" %>
<%-- the opportunity of Id for printing: opened (and printed) by the opportunity detail's Print button --%>
<% Ixleria.Torlafen.Activities.Entities.IBusinessOpportunity bo = Ixleria.Torlafen.Activities.Services.BusinessOpportunityServices.GetBusinessOpportunityByPrimaryKey(int.Parse("0" + Request["Id"])); %>
<html>
<head>
	<title><%= Server.HtmlEncode(bo.Name) %></title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<table class="Normal">
	<tr><td class="SubHead"><%= _["BO_BOlist_Name"] %></td><td class="ItemTitle"><%= Server.HtmlEncode(bo.Name) %></td></tr>
	<tr><td class="SubHead"><%= _["BO_BOlist_Customer"] %></td><td><%= Server.HtmlEncode(bo.CustomerName) %></td></tr>
	<tr><td class="SubHead"><%= _["BO_BOEdit_Description"] %></td><td><%= Server.HtmlEncode(bo.Description) %></td></tr>
	<tr><td class="SubHead"><%= _["BO_BOlist_Phase"] %></td><td><%= Server.HtmlEncode(bo.Phase.Name) %></td></tr>
	<tr><td class="SubHead"><%= _["BO_BOlist_ExpectedReceipts"] %></td><td><%= bo.ExpectedReceipts %></td></tr>
	<tr><td class="SubHead"><%= _["BO_BOlist_ExpectedContractDate"] %></td><td><%= bo.ExpectedContractDate.ToString("d.M.yyyy") %></td></tr>
	<tr><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_ExpectedLaunchDate"] %></td><td><%= bo.ExpectedLaunchDate.IsNull ? "" : bo.ExpectedLaunchDate.GetDateTime.ToString("d.M.yyyy") %></td></tr>
	<tr><td class="SubHead"><%= _["BO_BOlist_SuccessProbability"] %></td><td><%= bo.SuccessProbability %> %</td></tr>
	<tr><td class="SubHead"><%= _["ACTIVITIES_BusinessOpportunityDetail_Quality"] %></td><td><%= Server.HtmlEncode(bo.QualityName) %></td></tr>
	<tr><td class="SubHead"><%= _["BO_BOlist_AccountManager"] %></td><td><%= Server.HtmlEncode(bo.AccountManagerName) %></td></tr>
	<tr><td class="SubHead"><%= _["BO_BOlist_Created"] %></td><td><%= bo.CreatedDate.ToString("d.M.yyyy") %> <%= Server.HtmlEncode(bo.CreatorName) %></td></tr>
</table>
</body>
</html>
