<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.PersonDocument" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<asp:Label id="DirectoryLabel" runat="server" CssClass="SubHead" />
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="Properties" runat="server" ImageUrl="~/images/PortalCss/properties.gif" />
	<cc:ImageButtonExtended id="Checkin" runat="server" ImageUrl="~/images/PortalCss/checkin.gif" />
	<cc:ImageButtonExtended id="Edit" runat="server" ImageUrl="~/images/PortalCss/edit.gif" />
	<cc:ImageButtonExtended id="Copy" runat="server" ImageUrl="~/images/PortalCss/copy.gif" />
	<cc:ImageButtonExtended id="Mail" runat="server" ImageUrl="~/images/PortalCss/mail.gif" />
	<cc:ImageButtonExtended id="Delete" runat="server" ImageUrl="~/images/PortalCss/delete.gif" />
</cc:Panel>
<cc:ImageButtonExtended id="NewDoc" runat="server" ImageUrl="~/images/PortalCss/new.gif" />
<cc:ImageButtonExtended id="NewDocFromTemplate" runat="server" ImageUrl="~/images/PortalCss/new.gif" />
<crm:SLC id="myDataGrid" runat="server" DataKeyField="ItemId" MaximumOfSelectedItems="1">
	<Columns>
		<asp:BoundColumn DataField="Icon" DataFormatString="&lt;img src='{0}' /&gt;" />
		<cc:TrimmedHyperLinkColumn DataTextField="FileFriendlyName" DataNavigateUrlField="UrlNavigator" HeaderText="DOCUMENTS_DocumentList_Name" />
		<cc:BoundColumn DataField="ContentSize" HeaderText="DOCUMENTS_DocumentList_Size" />
		<cc:BoundColumn DataField="CreatedDate" HeaderText="DOCUMENTS_DocumentList_Created" DataFormatString="{0:d}" />
	</Columns>
</crm:SLC>
