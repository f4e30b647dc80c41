<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.EventTrainingListControl" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="crm" TagName="SLC" Src="~/Components/UserControls/SLCNewVersion.ascx" %>
<%@ Register TagPrefix="uc" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<%@ Register TagPrefix="uc" TagName="WebServiceLookup" Src="~/Components/UserControls/WebServiceLookup.ascx" %>
<%@ Register TagPrefix="act" TagName="DaySelector" Src="~/DesktopModules/Activities/DaySelector.ascx" %>
<asp:PlaceHolder id="PlaceHolderCriteria" runat="server"><table class="Normal">
	<tr><td><%= _["ACTIVITIES_SearchActivityControl_Text"] %></td><td><asp:TextBox id="TextBoxText" runat="server" CssClass="NormalTextBox" Columns="40" /> <asp:CheckBox id="CheckBoxSearchInNote" runat="server" /> <%= _["ACTIVITIES_SearchActivityControl_SearchInNote"] %></td>
		<td><%= _["ACTIVITIES_SearchActivityControl_Location"] %></td><td><asp:TextBox id="TextBoxLocation" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td><asp:Label id="LabelContact" runat="server"><%= _["ACTIVITIES_SearchActivityControl_Contact"] %></asp:Label></td><td><uc:WebServiceLookup id="WebServiceLookupFirms" runat="server" /></td>
		<td><%= _["ACTIVITIES_SearchActivityControl_Owner"] %></td><td><asp:DropDownList id="DropDownListOwner" runat="server" CssClass="NormalTextBox" DataTextField="Name" DataValueField="UserID" /></td></tr>
	<tr><td><%= _["ACTIVITIES_SearchActivityControl_ActivityKind"] %></td><td><asp:DropDownList id="DropDownListActivityKind" runat="server" CssClass="NormalTextBox" /></td>
		<td><%= _["ACTIVITIES_SearchActivityControl_ActivityType"] %></td><td>
			<asp:DropDownList id="DropDownListActivityType_All" runat="server" CssClass="NormalTextBox" DataTextField="Name" DataValueField="PrimaryKey" />
			<asp:DropDownList id="DropDownListActivityType_OnlyEvents" runat="server" CssClass="NormalTextBox" DataTextField="Name" DataValueField="PrimaryKey" />
			<asp:DropDownList id="DropDownListActivityType_OnlyTasks" runat="server" CssClass="NormalTextBox" DataTextField="Name" DataValueField="PrimaryKey" /></td></tr>
	<tr><td><asp:Label id="LabelProcessFrom" runat="server"><%= _["ACTIVITIES_SearchActivityControl_ProcessFrom"] %></asp:Label></td><td><act:DaySelector id="DaySelectorProcessFrom" runat="server" /></td>
		<td><asp:Label id="LabelProcessTo" runat="server"><%= _["ACTIVITIES_SearchActivityControl_ProcessTo"] %></asp:Label></td><td><act:DaySelector id="DaySelectorProcessTo" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelDeadlineFrom" runat="server"><%= _["ACTIVITIES_SearchActivityControl_DeadlineFrom"] %></asp:Label></td><td><act:DaySelector id="DaySelectorDeadlineFrom" runat="server" /></td>
		<td><asp:Label id="LabelDeadlineTo" runat="server"><%= _["ACTIVITIES_SearchActivityControl_DeadlineTo"] %></asp:Label></td><td><act:DaySelector id="DaySelectorDeadlineTo" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelCompletedFrom" runat="server"><%= _["ACTIVITIES_SearchActivityControl_CompletedFrom"] %></asp:Label></td><td><uc:LabelEdit id="LabelEditCompletedFrom" runat="server" /></td>
		<td><asp:Label id="LabelCompletedTo" runat="server"><%= _["ACTIVITIES_SearchActivityControl_CompletedTo"] %></asp:Label></td><td><uc:LabelEdit id="LabelEditCompletedTo" runat="server" /></td></tr>
	<tr><td><asp:Label id="LabelCreatedDateFrom" runat="server"><%= _["ACTIVITIES_SearchActivityControl_CreatedFrom"] %></asp:Label></td><td><act:DaySelector id="DayselectorCreatedDateFrom" runat="server" /></td>
		<td><asp:Label id="LabelCreatedDateTo" runat="server"><%= _["ACTIVITIES_SearchActivityControl_CreatedTo"] %></asp:Label></td><td><act:DaySelector id="DayselectorCreatedDateTo" runat="server" /></td></tr>
	<tr><td><%= _["ACTIVITIES_EventTrainingList_InternalNumber"] %></td><td><asp:TextBox id="TextBoxInternalNumber" runat="server" CssClass="NormalTextBox" /></td>
		<td><asp:Label id="LabelFirmFromPerson" runat="server"><%= _["ACTIVITIES_EventTrainingList_FirmFromPerson"] %></asp:Label></td><td><uc:WebServiceLookup id="WebServiceLookupFirmFromPerson" runat="server" /></td></tr>
	<tr><td><%= _["ACTIVITIES_EventTrainingList_Person"] %></td><td><uc:WebServiceLookup id="WebServiceLookupPersons" runat="server" /></td><td></td><td></td></tr>
	<tr><td><%= _["ACTIVITIES_SearchActivityControl_Priority"] %></td><td><asp:DropDownList id="DropDownListPriority" runat="server" CssClass="NormalTextBox" /></td>
		<td></td><td><cc:Button id="ButtonSearch" runat="server" class="CommandButton"><%= _["ACTIVITIES_SearchActivityControl_ButtonSearch"] %></cc:Button></td></tr>
</table></asp:PlaceHolder>
<cc:ImageButtonExtended id="btnNewTraining" runat="server" Text="ACTIVITIES_EventTrainingList_New" EnabledImageUrl="~/images/new.gif" />
<cc:Panel id="FunctionPanel" runat="server">
	<cc:ImageButtonExtended id="btnEditTraining" runat="server" Text="ACTIVITIES_EventTrainingList_Edit" EnabledImageUrl="~/images/edit.gif" />
	<cc:ImageButtonExtended id="btnDelTraining" runat="server" Text="ACTIVITIES_EventTrainingList_Delete" EnabledImageUrl="~/images/delete.gif" />
</cc:Panel>
<crm:SLC id="Activities" runat="server" DataKeyField="PrimaryKey" MaximumOfSelectedItems="1">
	<Columns>
		<cc:BoundColumn DataField="ComposedDate" HeaderText="ACTIVITIES_SearchActivityControl_Date" />
		<cc:TrimmedHyperLinkColumn DataTextField="DisplayText" DataNavigateUrlField="UrlToActivity" HeaderText="ACTIVITIES_SearchActivityControl_Text" />
		<cc:TrimmedBoundColumn DataField="ActivityTypeTitle" HeaderText="ACTIVITIES_SearchActivityControl_ActivityType" />
		<cc:TrimmedHyperLinkColumn DataTextField="Contact" DataNavigateUrlField="UrlToContact" HeaderText="ACTIVITIES_SearchActivityControl_Contact" />
		<cc:TrimmedBoundColumn DataField="OwnerName" HeaderText="ACTIVITIES_SearchActivityControl_Owner" />
		<cc:BoundColumn DataField="TaskCompleted" HeaderText="ACTIVITIES_SearchActivityControl_Completed" />
		<cc:TrimmedBoundColumn DataField="Location" HeaderText="ACTIVITIES_SearchActivityControl_Location" />
	</Columns>
</crm:SLC>
