<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.WorkFlow.WFStateControl" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SuperListingControl.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<div id="Toolbar" runat="server" class="Toolbar">
	<cc:ButtonExtended id="ButtonStart" runat="server" class="CommandButton" SecondClientSideFunction="true">Spustit</cc:ButtonExtended>
	<cc:ButtonExtended id="ButtonStop" runat="server" class="CommandButton" SecondClientSideFunction="true">Zastavit</cc:ButtonExtended>
	<cc:ButtonExtended id="ButtonCancel" runat="server" class="CommandButton" SecondClientSideFunction="true">Zrušit</cc:ButtonExtended>
	<cc:ButtonExtended id="ButtonPublish" runat="server" class="CommandButton" SecondClientSideFunction="true">Publikovat</cc:ButtonExtended>
</div>
<div id="Content" runat="server">
<table class="Normal" cellpadding="3">
	<tr><td>Šablona</td><td><asp:Label id="LabelTemplate" runat="server" /></td></tr>
	<tr><td>Dokument</td><td><asp:HyperLink id="LinkOriginalDocument" runat="server" /></td></tr>
	<tr><td>Stav</td><td><asp:Label id="LabelState" runat="server" /></td></tr>
	<tr><td>Spuštěno</td><td><asp:Label id="LabelStarted" runat="server" /></td></tr>
	<tr><td>Termín</td><td><asp:Label id="LabelDeadline" runat="server" /></td></tr>
</table>
<cc:Panel id="FunctionPanel" runat="server"><asp:LinkButton id="btnOmit" runat="server" CssClass="CommandButton">Vynechat</asp:LinkButton></cc:Panel>
<crm:SLC id="slcStatesList" runat="server" DataKeyField="IdPrimaryKey" MaximumOfSelectedItems="1">
	<Columns>
		<cc:BoundColumn DataField="IdPrimaryKey" />
		<cc:BoundColumn DataField="UserOrder" HeaderText="WF_StateControl_Order" />
		<cc:TrimmedBoundColumn DataField="UserName" HeaderText="WF_StateControl_User" />
		<cc:BoundColumn DataField="State" HeaderText="WF_StateControl_UserState" />
		<cc:BoundColumn DataField="PlannedEndDateText" HeaderText="WF_StateControl_PlannedEnd" />
		<cc:BoundColumn DataField="ActualEndDateText" HeaderText="WF_StateControl_ActualEnd" />
		<cc:BoundColumn DataField="AckTaskDoneText" HeaderText="WF_StateControl_AckTask" />
		<cc:BoundColumn DataField="ModDocDoneText" HeaderText="WF_StateControl_ModDoc" />
	</Columns>
</crm:SLC>
</div>
