<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AdvancedSearchContactsPage" %>
<%@ Register TagPrefix="portal" TagName="Layout" Src="~/DesktopLayout.ascx" %>
<%@ Register TagPrefix="uc" TagName="AdvancedSearchContacts" Src="~/DesktopModules/Contacts/AdvancedSearchContacts.ascx" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
	<portal:Layout id="DesktopLayout" runat="server" />
	<uc:AdvancedSearchContacts id="Search" runat="server" />
	<div class="Toolbar">
		<asp:Button id="ButtonNewFirm" runat="server" CssClass="CommandButton" CausesValidation="false" />
		<asp:Button id="ButtonNewPerson" runat="server" CssClass="CommandButton" CausesValidation="false" />
	</div>
	<crm:SLC id="Contacts" runat="server" DataKeyField="id_Contact">
		<Columns>
			<asp:TemplateColumn HeaderText="CONTACTS_AdvancedSearchContactsPage_Name">
				<ItemTemplate><a href="<%# DetailUrl(Container.DataItem) %>"><%# DataBinder.Eval(Container.DataItem, "Name") %></a></ItemTemplate>
			</asp:TemplateColumn>
			<cc:TrimmedBoundColumn DataField="City" HeaderText="CONTACTS_AdvancedSearchContactsPage_City" />
			<cc:TrimmedBoundColumn DataField="Phone" HeaderText="CONTACTS_AdvancedSearchContactsPage_Phone" />
			<cc:TrimmedBoundColumn DataField="Email" HeaderText="CONTACTS_AdvancedSearchContactsPage_Email" />
			<cc:TrimmedBoundColumn DataField="Category" HeaderText="CONTACTS_AdvancedSearchContactsPage_Category" />
		</Columns>
	</crm:SLC>
</form>
</body>
</html>
