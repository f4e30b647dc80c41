<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.DocumentsForBO" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<asp:Label id="DirectoryLabel" runat="server" CssClass="SubHead" />
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="Properties" runat="server" EnabledImageUrl="~/images/properties.gif" />
	<cc:ImageButtonExtended id="Checkin" runat="server" EnabledImageUrl="~/images/checkin.gif" />
	<cc:ImageButtonExtended id="Edit" runat="server" EnabledImageUrl="~/images/edit.gif" />
	<cc:ImageButtonExtended id="Copy" runat="server" EnabledImageUrl="~/images/copy.gif" />
	<cc:ImageButtonExtended id="Mail" runat="server" EnabledImageUrl="~/images/mail.gif" />
	<cc:ImageButtonExtended id="Delete" runat="server" EnabledImageUrl="~/images/delete.gif" />
</cc:Panel>
<cc:ImageButtonExtended id="NewDoc" runat="server" EnabledImageUrl="~/images/new.gif" />
<cc:ImageButtonExtended id="NewDocFromTemplate" runat="server" EnabledImageUrl="~/images/new.gif" />
<crm:SLC id="myDataGrid" runat="server" DataKeyField="ItemId" MaximumOfSelectedItems="1">
	<Columns>
		<asp:BoundColumn DataField="Icon" DataFormatString="&lt;img src='{0}' /&gt;" />
		<cc:TrimmedHyperLinkColumn DataTextField="FileFriendlyName" DataNavigateUrlField="UrlNavigator" HeaderText="DOCUMENTS_DocumentList_Name" />
		<cc:BoundColumn DataField="ContentSize" HeaderText="DOCUMENTS_DocumentList_Size" />
		<cc:BoundColumn DataField="CreatedDate" HeaderText="DOCUMENTS_DocumentList_Created" DataFormatString="{0:d}" />
	</Columns>
</crm:SLC>
