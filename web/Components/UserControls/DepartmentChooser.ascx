<%@ Control Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.Components.UserControls.DepartmentChooser" %>
<asp:Table id="TableDepartments" runat="server" CssClass="Normal">
	<asp:TableHeaderRow><asp:TableHeaderCell><%= ASPNetPortal._.__["PERMISSIONEDITOR_Department"] %></asp:TableHeaderCell><asp:TableHeaderCell><%= ASPNetPortal._.__["PERMISSIONEDITOR_Read"] %></asp:TableHeaderCell><asp:TableHeaderCell><%= ASPNetPortal._.__["PERMISSIONEDITOR_Write"] %></asp:TableHeaderCell></asp:TableHeaderRow>
</asp:Table>
