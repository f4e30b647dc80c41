<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.FirmsNavigation" %>
<%@ Register TagPrefix="crm" TagName="ToDoList" Src="~/DesktopModules/Activities/ToDoList.ascx" %>
<div id="GeneralNavigation">
	<%-- the enabled tabs (activities, contacts) lead to the activities tab and to the contact search that Default.aspx opens --%>
	<div class="CRMTabs"><% string[] tabUrls = { "~/ShowTabs.aspx?tabid=400", "~/DesktopModules/Contacts/AdvancedSearchContactsPage.aspx?tabid=2&highlightTabId=2" };
	for (int i = 0; i < TabStrips.Length; i++) if (TabStrips[i].Visible) { ASPNetPortal.TabStripDetails tab = TabStrips[i]; %><button type="button" class="<%= tab.StyleModifier %>" <%= tab.DisabledString %><%= i < tabUrls.Length ? " onclick=\"location.href='" + ResolveUrl(tabUrls[i]) + "'\"" : "" %>><img src="<%= tab.ImageUnSelected %>" alt="" /> <%= tab.TabName %></button> <% } %></div>
	<asp:Label id="LblLoggedUserFriedlyName" runat="server" CssClass="SubHead" />
	<span class="Normal"><%= _["NAVIGATION_LicenceExpiresIn"] %> <%= GetDaysText(GetDaysToLicenseExpiration()) %></span>
	<div class="CRMMenu">
	<span id="MenuSEP" runat="server"><a href="<%= URLToSEPUserList %>" class="CommandButton"><%= _["NAVIGATION_MenuSEP"] %></a></span>
	<span id="MenuCallCentrumCampaignsWork" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=510") %>" class="CommandButton"><%= _["NAVIGATION_MenuCallCentrumCampaignsWork"] %></a></span>
	<span id="MenuCallCentrumAdministration" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=520") %>" class="CommandButton"><%= _["NAVIGATION_MenuCallCentrumAdministration"] %></a></span>
	<span id="MenuActivitiesAdministration" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=410") %>" class="CommandButton"><%= _["NAVIGATION_MenuActivitiesAdministration"] %></a></span>
	<span id="MenuFirmsAdministration" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=310") %>" class="CommandButton"><%= _["NAVIGATION_MenuFirmsAdministration"] %></a></span>
	<span id="MenuMoneyS3" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=810") %>" class="CommandButton"><%= _["NAVIGATION_MenuMoneyS3"] %></a></span>
	<span id="MenuAbra" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=800") %>" class="CommandButton"><%= _["NAVIGATION_MenuAbra"] %></a></span>
	<span id="MenuResearchesPharma" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=710") %>" class="CommandButton"><%= _["NAVIGATION_MenuResearchesPharma"] %></a></span>
	<span id="MenuCampaignsAdministration" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=500") %>" class="CommandButton"><%= _["NAVIGATION_MenuCampaignsAdministration"] %></a></span>
	<span id="MenuSEPAdministration" runat="server"><a href="<%= URLToSEPAdminList %>" class="CommandButton"><%= _["NAVIGATION_MenuSEPAdministration"] %></a></span>
	<span id="MenuWorkFlowAdministration" runat="server"><a href="<%= ResolveUrl("~/ShowTabs.aspx?tabid=530") %>" class="CommandButton"><%= _["NAVIGATION_MenuWorkFlowAdministration"] %></a></span>
	<a href="javascript:openFeedbackWin()" class="CommandButton">?</a>
	</div>
	<crm:ToDoList id="ToDoListHomeTab" runat="server" />
</div>
