<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.EditBOPhaseControl" %>
<%@ Register TagPrefix="uc" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<table class="Normal">
	<tr><td><asp:Label id="BOPhaseNameLabel" runat="server"><%= _["ACTIVITIES_EditBOPhase_Name"] %></asp:Label></td><td><uc:LabelEdit id="BOPhaseNameLabelEdit" runat="server" /></td></tr>
	<tr><td><asp:Label id="BOPhaseOrderLabel" runat="server"><%= _["ACTIVITIES_EditBOPhase_Order"] %></asp:Label></td><td><uc:LabelEdit id="BOPhaseOrderLabelEdit" runat="server" /></td></tr>
	<tr><td><%= _["ACTIVITIES_EditBOPhase_State"] %></td><td><asp:DropDownList id="PhaseStateDDList" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><asp:Label id="BOPhaseAverageDurationLabel" runat="server"><%= _["ACTIVITIES_EditBOPhase_AverageDuration"] %></asp:Label></td><td><uc:LabelEdit id="BOPhaseAverageDurationLabelEdit" runat="server" /></td></tr>
	<tr><td><asp:Label id="BOPhaseMaxDurationLabel" runat="server"><%= _["ACTIVITIES_EditBOPhase_MaxDuration"] %></asp:Label></td><td><uc:LabelEdit id="BOPhaseMaxDurationLabelEdit" runat="server" /></td></tr>
	<tr><td><asp:Label id="BOPhaseQFLabel" runat="server"><%= _["ACTIVITIES_EditBOPhase_QuotaFactor"] %></asp:Label></td><td><uc:LabelEdit id="BOPhaseQFLabelEdit" runat="server" /></td></tr>
	<tr><td><asp:Label id="BOPhaseSuccessProbLabel" runat="server"><%= _["ACTIVITIES_EditBOPhase_SuccessProbability"] %></asp:Label></td><td><uc:LabelEdit id="BOPhaseSuccessProbLabelEdit" runat="server" /></td></tr>
	<tr><td><%= _["ACTIVITIES_EditBOPhase_Color"] %></td><td><span id="ColorLabel" runat="server">&nbsp;&nbsp;&nbsp;&nbsp;</span><input type="hidden" id="ColorHidden" runat="server" /></td></tr>
	<tr><td><%= _["ACTIVITIES_EditBOPhase_IsActive"] %></td><td><asp:CheckBox id="IsActiveCheckBox" runat="server" /></td></tr>
</table>
<asp:Button id="btnSaveClose" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_EditBOPhase_SaveClose"] %>' />
<asp:Button id="btnDelete" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_EditBOPhase_Delete"] %>' />
<asp:Button id="btnStorno" runat="server" CssClass="CommandButton" Text='<%# _["ACTIVITIES_EditBOPhase_Cancel"] %>' />
