<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.FirmsNavigation" %>
<%@ Register TagPrefix="crm" TagName="ToDoList" Src="~/DesktopModules/Activities/ToDoList.ascx" %>
<div id="GeneralNavigation">
	<div class="CRMTabs"><% foreach (ASPNetPortal.TabStripDetails tab in TabStrips) if (tab.Visible) { %><button type="button" class="<%= tab.StyleModifier %>" <%= tab.DisabledString %>><img src="<%= tab.ImageUnSelected %>" alt="" /> <%= tab.TabName %></button> <% } %></div>
	<asp:Label id="LblLoggedUserFriedlyName" runat="server" CssClass="SubHead" />
	<span class="Normal"><%= _["NAVIGATION_LicenceExpiresIn"] %> <%= GetDaysText(GetDaysToLicenseExpiration()) %></span>
	<div class="CRMMenu">
	<span id="MenuSEP" runat="server"><a href="<%= URLToSEPUserList %>" class="CommandButton"><%= _["NAVIGATION_MenuSEP"] %></a></span>
	<span id="MenuCallCentrumCampaignsWork" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuCallCentrumCampaignsWork"] %></span>
	<span id="MenuCallCentrumAdministration" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuCallCentrumAdministration"] %></span>
	<span id="MenuActivitiesAdministration" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuActivitiesAdministration"] %></span>
	<span id="MenuFirmsAdministration" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuFirmsAdministration"] %></span>
	<span id="MenuMoneyS3" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuMoneyS3"] %></span>
	<span id="MenuAbra" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuAbra"] %></span>
	<span id="MenuResearchesPharma" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuResearchesPharma"] %></span>
	<span id="MenuCampaignsAdministration" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuCampaignsAdministration"] %></span>
	<span id="MenuSEPAdministration" runat="server"><a href="<%= URLToSEPAdminList %>" class="CommandButton"><%= _["NAVIGATION_MenuSEPAdministration"] %></a></span>
	<span id="MenuWorkFlowAdministration" runat="server" class="CommandButton"><%= _["NAVIGATION_MenuWorkFlowAdministration"] %></span>
	<a href="javascript:openFeedbackWin()" class="CommandButton">?</a>
	</div>
	<crm:ToDoList id="ToDoListHomeTab" runat="server" />
</div>
