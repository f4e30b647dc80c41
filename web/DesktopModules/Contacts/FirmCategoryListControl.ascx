<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.FirmCategoryListControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<cc:ImageButtonExtended id="NewItem" runat="server" Text="CONTACTS_FirmCategoryList_New" EnabledImageUrl="~/images/new.gif" />
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="EditItem" runat="server" Text="CONTACTS_FirmCategoryList_Edit" EnabledImageUrl="~/images/edit.gif" />
	<cc:ImageButtonExtended id="DeleteItem" runat="server" Text="CONTACTS_FirmCategoryList_Delete" EnabledImageUrl="~/images/delete.gif" />
</cc:Panel>
<crm:SLC id="FirmCategories" runat="server" DataKeyField="Code" MaximumOfSelectedItems="1">
	<Columns>
		<cc:BoundColumn DataField="ActiveImage" />
		<cc:TrimmedBoundColumn DataField="Code" HeaderText="CONTACTS_FirmCategoryList_Code" />
		<cc:TrimmedBoundColumn DataField="Description" HeaderText="CONTACTS_FirmCategoryList_Description" />
		<cc:TrimmedBoundColumn DataField="Color" HeaderText="CONTACTS_FirmCategoryList_Color" />
	</Columns>
</crm:SLC>
