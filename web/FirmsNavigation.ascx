<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.FirmsNavigation" %>
<%@ Register TagPrefix="crm" TagName="ToDoList" Src="~/DesktopModules/Activities/ToDoList.ascx" %>
<div id="GeneralNavigation">
	<asp:Label id="LblLoggedUserFriedlyName" runat="server" CssClass="SubHead" />
	<span id="MenuSEP" runat="server"></span>
	<span id="MenuCallCentrumCampaignsWork" runat="server"></span>
	<span id="MenuCallCentrumAdministration" runat="server"></span>
	<span id="MenuActivitiesAdministration" runat="server"></span>
	<span id="MenuFirmsAdministration" runat="server"></span>
	<span id="MenuMoneyS3" runat="server"></span>
	<span id="MenuAbra" runat="server"></span>
	<span id="MenuResearchesPharma" runat="server"></span>
	<span id="MenuCampaignsAdministration" runat="server"></span>
	<span id="MenuSEPAdministration" runat="server"></span>
	<span id="MenuWorkFlowAdministration" runat="server"></span>
	<a href="javascript:openFeedbackWin()" class="CommandButton">?</a>
	<crm:ToDoList id="ToDoListHomeTab" runat="server" />
</div>
