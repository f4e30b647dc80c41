<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.FirmsWithDetail" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="cti" Namespace="CallCentrum.CTICaller" Assembly="Dorledex" %>
<%@ Register TagPrefix="uc" TagName="AdvancedSearchContacts" Src="~/DesktopModules/Contacts/AdvancedSearchContacts.ascx" %>
<uc:AdvancedSearchContacts id="AdvancedSearchContacts" runat="server" />
<crm:SLC id="AllFirms" runat="server" DataKeyField="Id_Contact">
	<Columns>
		<cc:BoundColumn DataField="image" />
		<cc:TrimmedHyperLinkColumn DataTextField="Name" DataNavigateUrlField="Id_Contact" DataNavigateUrlFormatString="~/DesktopModules/Contacts/ShowFirmDetail.aspx?Id_Contact={0}" HeaderText="CONTACTS_Firms_Name" TrimmedStringLength="60" />
		<cc:TrimmedBoundColumn DataField="Category" HeaderText="CONTACTS_Firms_Category" />
		<asp:TemplateColumn HeaderText="Telefon">
			<ItemTemplate><%# DataBinder.Eval(Container.DataItem, "Phone") %> <cti:CTICall id="CTICallContactPhone" runat="server" /></ItemTemplate>
		</asp:TemplateColumn>
	</Columns>
</crm:SLC>
<cc:ImageButtonExtended id="NewFirm" runat="server" Enabled="false" Text="CONTACTS_Firms_NewFirm" />
