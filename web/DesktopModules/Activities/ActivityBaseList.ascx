<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.ActivityBaseList" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="Lister" runat="server" DataKeyField="PrimaryKey" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="FinishDateText" HeaderText="ACT_ActivityList_FinishDate" />
		<cc:TrimmedBoundColumn DataField="Text" HeaderText="ACT_ActivityList_Text" />
		<cc:TrimmedBoundColumn DataField="CustomerName" HeaderText="ACT_ActivityList_Customer" />
	</Columns>
</crm:SLC>
