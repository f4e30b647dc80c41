<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.CampaignList" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="ImageButtonExtendedShowDetail" runat="server" EnabledImageUrl="~/images/slc_detail.gif" Text="CAMPAIGNS_CampaignList_ShowDetail" />
	<cc:ImageButtonExtended id="ImageButtonExtendedDelete" runat="server" EnabledImageUrl="~/images/slc_delete.gif" Text="CAMPAIGNS_CampaignList_Delete" />
</cc:Panel>
<crm:SLC id="SuperListingControlCampaigns" runat="server" DataKeyField="PrimaryKey" MaximumOfSelectedItems="1">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Name" HeaderText="CAMPAIGNS_CampaignList_Name" />
		<cc:TrimmedBoundColumn DataField="CreatedBy" HeaderText="CAMPAIGNS_CampaignList_CreatedBy" />
		<cc:TrimmedBoundColumn DataField="Created" HeaderText="CAMPAIGNS_CampaignList_Created" />
		<cc:BoundColumn DataField="NumberOfContacts" HeaderText="CAMPAIGNS_CampaignList_NumberOfContacts" />
	</Columns>
</crm:SLC>
