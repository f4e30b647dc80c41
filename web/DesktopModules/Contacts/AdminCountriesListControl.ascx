<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.AdminCountriesListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SLCNewVersion.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<cc:ImageButtonExtended id="NewItem" runat="server" Text="ADMIN_CONTACTS_CountriesList_New" EnabledImageUrl="~/images/new.gif" />
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="EditItem" runat="server" Text="ADMIN_CONTACTS_CountriesList_Edit" EnabledImageUrl="~/images/edit.gif" />
	<cc:ImageButtonExtended id="DeleteItem" runat="server" Text="ADMIN_CONTACTS_CountriesList_Delete" EnabledImageUrl="~/images/delete.gif" />
</cc:Panel>
<crm:SLC id="SLCCountries" runat="server" DataKeyField="id_Country" MaximumOfSelectedItems="1">
	<Columns>
		<cc:BoundColumn DataField="ActiveImage" />
		<cc:TrimmedBoundColumn DataField="Name" HeaderText="ADMIN_CONTACTS_CountriesList_Name" />
		<cc:TrimmedBoundColumn DataField="ISOCODE3" HeaderText="ADMIN_CONTACTS_CountriesList_ISOCode" />
	</Columns>
</crm:SLC>
