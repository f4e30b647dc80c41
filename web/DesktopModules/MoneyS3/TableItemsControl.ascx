<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.MoneyS3.TableItemsControl" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<portal:Title id="Title1" runat="server" />
<crm:SLC id="TableItems" runat="server" DataKeyField="value" MaximumOfSelectedItems="0">
	<Columns>
		<cc:TrimmedBoundColumn DataField="value" HeaderText="INV_MoneyS3_Key" />
		<cc:TrimmedBoundColumn DataField="Description" HeaderText="INV_FirmTabs_Text" />
		<cc:TrimmedBoundColumn DataField="Color" HeaderText="INV_MoneyS3_Color" />
		<cc:TrimmedBoundColumn DataField="DisplayInSemaphore" HeaderText="INV_MoneyS3_Semaphore" />
	</Columns>
</crm:SLC>
<table class="Normal">
	<tr><td class="SubHead"><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_MoneyS3_Key") %></td><td><asp:TextBox id="TextBoxKey" runat="server" CssClass="NormalTextBox" /></td>
		<td class="SubHead"><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_FirmTabs_Text") %></td><td><asp:TextBox id="TextBoxDescription" runat="server" CssClass="NormalTextBox" /></td></tr>
</table>
<asp:Panel id="PanelColor" runat="server">
	<span class="SubHead"><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_MoneyS3_Color") %></span> <asp:TextBox id="TextBoxColor" runat="server" CssClass="NormalTextBox" />
	<asp:CheckBox id="CheckBoxDisplayInSemaphore" runat="server" CssClass="Normal" /> <span class="Normal"><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("INV_MoneyS3_Semaphore") %></span>
</asp:Panel>
<asp:Button id="ButtonAdd" runat="server" CssClass="button" Text="+" /> <asp:Button id="ButtonSave" runat="server" CssClass="button" Text="OK" />
