<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Documents.DocumentsIntegrated" %>
<%@ Register TagPrefix="crm" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="doc" TagName="FoldersIntegrated" Src="~/DesktopModules/Documents/FoldersIntegrated.ascx" %>
<%@ Register TagPrefix="doc" Namespace="ASPNetPortal.DesktopModules.Documents" Assembly="Dorledex" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:Title id="Title1" runat="server" EditText="Nový dokument" EditUrl="~/DesktopModules/Documents/EditDocs.aspx" />
<table width="100%">
	<tr>
		<td valign="top"><doc:FoldersIntegrated id="folders" runat="server" /></td>
		<td valign="top" width="100%">
			<asp:Label id="DirectoryLabel" runat="server" CssClass="SubHead" />
			<asp:HyperLink id="EditFolder" runat="server" CssClass="CommandButton" Text="Nastavení" Visible="false" />
			<asp:LinkButton id="ShowDocuments" runat="server" CssClass="CommandButton" Text="Popis / dokumenty" />
			<div id="ForbiddenApproach" runat="server" class="NormalRed" visible="false">Do této složky nemáte přístup.</div>
			<table id="panel1" runat="server" width="100%"><tr><td>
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
						<asp:TemplateColumn HeaderText="Dokument">
							<ItemTemplate>
								<asp:HyperLink id="docLink" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "FileFriendlyName") %>' NavigateUrl='<%# DataBinder.Eval(Container.DataItem, "UrlNavigator") %>' />
								<doc:documentLinkButton id="docHTML" runat="server" Visible="false" Text='<%# DataBinder.Eval(Container.DataItem, "FileFriendlyName") %>' document='<%# DataBinder.Eval(Container.DataItem, "ItemId") %>' OnClick="HTMLDoc_Click" />
							</ItemTemplate>
						</asp:TemplateColumn>
						<cc:BoundColumn DataField="ContentSize" HeaderText="DOCUMENTS_DocumentList_Size" />
						<asp:BoundColumn DataField="UrlNavigator" Visible="false" />
						<cc:BoundColumn DataField="CreatedDate" HeaderText="DOCUMENTS_DocumentList_Created" DataFormatString="{0:d}" />
					</Columns>
				</crm:SLC>
			</td></tr></table>
			<table id="panel2" runat="server" width="100%"><tr><td id="descriptionCell" runat="server" class="Normal"></td></tr></table>
		</td>
	</tr>
</table>
