<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.CampaignContactsListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="dx" Namespace="Dorledex.Components.UserControls" Assembly="Dorledex" %>
<div id="Toolbar" runat="server" class="Toolbar">
	<asp:Button id="btnShowDetail" runat="server" CssClass="CommandButton" Visible="false" Text='<%# _["CAMPAIGNS_CampaignContactsListControl_ShowDetail"] %>' />
	<asp:Button id="ButtonAddContacts" runat="server" CssClass="CommandButton" Text='<%# _["CAMPAIGNS_CampaignContactsListControl_AddContacts"] %>' />
	<asp:Button id="btnGetODC" runat="server" CssClass="CommandButton" Text='<%# _["CAMPAIGNS_CampaignContactsListControl_Export"] %>' />
	<asp:Button id="CreateMassActivity" runat="server" CssClass="CommandButton" Text='<%# _["CAMPAIGNS_CampaignContactsListControl_MassActivity"] %>' />
	<asp:Button id="ButtonStorno" runat="server" CssClass="CommandButton" Text='<%# _["CAMPAIGNS_CampaignContactsListControl_Back"] %>' />
</div>
<div id="Content" runat="server">
<asp:Panel id="SearchPanel" runat="server" CssClass="Normal">
	<dx:ListBoxEx id="ddlContactState" runat="server" Rows="4" CssClass="NormalTextBox" AutoPostBack="true" />
	<asp:CheckBox id="chbShowOnlyIncludedContacts" runat="server" AutoPostBack="true" /><%= _["CAMPAIGNS_CampaignContactsListControl_OnlyIncluded"] %>
</asp:Panel>
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="ImageButtonExtendedShowDetail" runat="server" EnabledImageUrl="~/images/slc_detail.gif" Text="CAMPAIGNS_CampaignContactsListControl_ShowDetail" />
	<asp:LinkButton id="LinkbuttonInclude" runat="server" CssClass="CommandButton">Zahrnout</asp:LinkButton>
	<asp:LinkButton id="LinkButtonExclude" runat="server" CssClass="CommandButton">Vyřadit</asp:LinkButton>
</cc:Panel>
<crm:SLC id="slcCampaignContacts" runat="server" DataKeyField="PrimaryKey">
	<Columns>
		<cc:BoundColumn DataField="ExtractedIcon" />
		<cc:TrimmedHyperLinkColumn DataTextField="Name" DataNavigateUrlField="PrimaryKey" HeaderText="CAMPAIGNS_CampaignContactsListControl_Name" />
		<cc:TrimmedBoundColumn DataField="Jmeno" HeaderText="CAMPAIGNS_CampaignContactsListControl_Person" />
		<cc:TrimmedBoundColumn DataField="City" HeaderText="CAMPAIGNS_CampaignContactsListControl_City" />
		<cc:TrimmedBoundColumn DataField="Phone" HeaderText="CAMPAIGNS_CampaignContactsListControl_Phone" />
		<cc:TrimmedBoundColumn DataField="StatId" HeaderText="CAMPAIGNS_CampaignContactsListControl_State" />
	</Columns>
</crm:SLC>
</div>
