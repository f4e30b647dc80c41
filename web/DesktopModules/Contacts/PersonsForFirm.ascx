<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Contacts.PersonsForFirm" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<crm:SLC id="AllPersons" runat="server" DataKeyField="Id_Contact">
	<Columns>
		<cc:TrimmedHyperLinkColumn DataTextField="Name" DataNavigateUrlField="Id_Contact" DataNavigateUrlFormatString="ShowPersonDetail.aspx?Id_Contact={0}" HeaderText="CONTACTS_Persons_Name" TrimmedStringLength="60" />
		<cc:TrimmedBoundColumn DataField="Email" HeaderText="CONTACTS_Persons_Email" />
		<cc:TrimmedBoundColumn DataField="Phone" HeaderText="CONTACTS_Persons_Phone" />
	</Columns>
</crm:SLC>
