<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.Persons" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="AllPersons" runat="server" DataKeyField="Id_Contact">
	<Columns>
		<cc:TrimmedBoundColumn DataField="Name" HeaderText="CONTACTS_Persons_Name" />
		<cc:TrimmedBoundColumn DataField="Phone" HeaderText="CONTACTS_Persons_Phone" />
		<cc:TrimmedBoundColumn DataField="Email" HeaderText="CONTACTS_Persons_Email" />
	</Columns>
</crm:SLC>
