<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Documents.DocCheckinPersonControl" %>
<%@ Register TagPrefix="doc" TagName="DocTypes" Src="~/DesktopModules/Documents/DocTypes.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadButton" Src="~/UserControls/UploadButton.ascx" %>
<table class="Normal">
	<tr><td><%= _["DOCUMENTS_Form_Title"] %></td><td><asp:TextBox id="FileFriendlyName" runat="server" CssClass="NormalTextBox" Columns="60" /></td></tr>
	<tr><td><%= _["DOCUMENTS_Form_Description"] %></td><td><asp:TextBox id="Description" runat="server" CssClass="NormalTextBox" TextMode="MultiLine" Columns="60" Rows="4" /></td></tr>
	<tr><td><%= _["DOCUMENTS_Form_Type"] %></td><td><doc:DocTypes id="DocumentType" runat="server" /></td></tr>
	<tr><td><%= _["DOCUMENTS_Form_File"] %></td><td><asp:HyperLink id="FileLink" runat="server" Target="_blank" /> <asp:Label id="Info" runat="server" /><br />
		<uc:UploadButton id="DocumentFile" runat="server" /><asp:DropDownList id="Template" runat="server" DataTextField="Name" DataValueField="IdTemplate" /></td></tr>
	<tr><td></td><td><asp:Button id="SaveButton" runat="server" CssClass="CommandButton" Text='<%# _["DOCUMENTS_Form_Save"] %>' /></td></tr>
</table>
