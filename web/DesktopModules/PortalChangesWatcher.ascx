<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.PortalChangesWatcher" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="portal" TagName="Node" Src="~/DesktopModules/FullTextNodeTabbed.ascx" %>
<%@ Register TagPrefix="portal" TagName="DaySelector" Src="~/Components/UserControls/DaySelector.ascx" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<portal:Title id="Title1" runat="server" />
<table class="Normal"><tr>
	<td><asp:Label id="LabelChooseDateFrom" runat="server">Od</asp:Label></td><td><portal:DaySelector id="DaySelectorChooseDateFrom" runat="server" /></td>
	<td><asp:Label id="LabelChooseDateSince" runat="server">Do</asp:Label></td><td><portal:DaySelector id="DaySelectorChooseDateSince" runat="server" /></td>
	<td><asp:Button id="ButtonFilterRecordsByDates" runat="server" Text="Zobrazit" CssClass="CommandButton" /></td>
</tr></table>
<ie:TabStrip id="TabStripFullText" runat="server" TargetID="MultiPageFullText">
	<ie:Tab id="TabEvents" Text="Události" /><ie:TabSeparator /><ie:Tab id="TabDocuments" Text="Dokumenty" /><ie:TabSeparator /><ie:Tab id="TabLinks" Text="Odkazy" />
</ie:TabStrip>
<ie:MultiPage id="MultiPageFullText" runat="server">
	<ie:PageView runat="server"><portal:Node id="FullTextNodeEvents" runat="server" NodeName="Události" /></ie:PageView>
	<ie:PageView runat="server"><portal:Node id="FulltextNodeDocuments" runat="server" NodeName="Dokumenty" /></ie:PageView>
	<ie:PageView runat="server"><portal:Node id="FulltextNodeLinks" runat="server" NodeName="Odkazy" /></ie:PageView>
</ie:MultiPage>
