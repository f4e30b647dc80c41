<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Pharma.SpecializationChooser" %>
<table class="Normal">
	<tr><td class="SubHead"><%= ASPNetPortal._.__["PHARMA_SpecializationChooser_Specializations"] %></td><td><asp:CheckBoxList id="CheckBoxListSpecializations" runat="server" RepeatDirection="Horizontal" /></td></tr>
	<tr><td class="SubHead"><%= ASPNetPortal._.__["PHARMA_SpecializationChooser_Main"] %></td><td><asp:DropDownList id="DropDownListMain" runat="server" /> <asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" /></td></tr>
</table>
