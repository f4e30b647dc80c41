<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.Admin.Departments" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<portal:Title id="Title1" runat="server" />
<script type="text/javascript">
function PrepareBeforPostBack() {
	var t = document.getElementById('obTree'), f = document.forms[0];
	if (!t) return;
	var v = { AddedNodes: t.addedNodes, DragAndDropedNodes: t.movedNodes, EditedNodes: t.editedNodes, SelectedNode: t.selectedNode };
	for (var n in v) { var i = document.createElement('input'); i.type = 'hidden'; i.name = n; i.value = v[n]; f.appendChild(i); }
}
function ReallyDelete() { return confirm('<%= _["ADMINISTRATION_Departments_ReallyDelete"] %>'); }
</script>
<asp:Panel id="PanelTree" runat="server">
	<asp:Literal id="TreeView" runat="server" />
	<asp:Button id="ButtonSave" runat="server" CssClass="CommandButton" Text='<%# _["ADMINISTRATION_Departments_Save"] %>' />
	<asp:Button id="ButtonDeleteDepartment" runat="server" CssClass="CommandButton" Text='<%# _["ADMINISTRATION_Departments_Delete"] %>' />
</asp:Panel>
<asp:Panel id="PanelFirstDepartment" runat="server" CssClass="Normal">
	<asp:TextBox id="TextBoxNewDepartment" runat="server" CssClass="NormalTextBox" />
	<asp:Button id="ButtonNewDepartment" runat="server" CssClass="CommandButton" Text='<%# _["ADMINISTRATION_Departments_New"] %>' />
	<asp:Label id="LabelErrorMessage" runat="server" CssClass="NormalRed" Visible="false" Text='<%# _["ADMINISTRATION_Departments_EmptyName"] %>' />
</asp:Panel>
