<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.FulltextTabbed" %>
<%@ Register TagPrefix="portal" TagName="Title" Src="~/DesktopModuleTitle.ascx" %>
<%@ Register TagPrefix="portal" TagName="Node" Src="~/DesktopModules/FullTextNodeTabbed.ascx" %>
<%@ Register TagPrefix="ie" Namespace="Microsoft.Web.UI.WebControls" Assembly="Microsoft.Web.UI.WebControls" %>
<portal:Title id="Title1" runat="server" />
<asp:TextBox id="SearchText" runat="server" CssClass="NormalTextBox" />
<asp:LinkButton id="SearchButton" runat="server" CssClass="CommandButton">Hledat</asp:LinkButton>
<asp:Panel id="PanelSearchError" runat="server" Visible="false" CssClass="NormalRed">Upravte hledaný výraz.</asp:Panel>
<asp:Panel id="PanelContactBestHit" runat="server"><asp:HyperLink id="ContactBestHit" runat="server" Visible="false" /></asp:Panel>
<asp:Panel id="PanelAfterSearchSpace" runat="server">
	<ie:TabStrip id="TabStripFullText" runat="server" TargetID="MultiPageFullText" Visible="false">
		<ie:TabSeparator /><ie:Tab Text="Události" /><ie:TabSeparator /><ie:Tab Text="Texty" /><ie:TabSeparator /><ie:Tab Text="Diskuse" /><ie:TabSeparator /><ie:Tab Text="Adresář" /><ie:TabSeparator />
	</ie:TabStrip>
	<ie:MultiPage id="MultiPageFullText" runat="server" Visible="false">
		<ie:PageView runat="server"><portal:Node id="FullTextNodeEvents" runat="server" NodeName="Události" /></ie:PageView>
		<ie:PageView runat="server"><portal:Node id="FulltextNodeHTMLTexts" runat="server" NodeName="Texty" /></ie:PageView>
		<ie:PageView runat="server"><portal:Node id="FulltextNodeDiscussions" runat="server" NodeName="Diskuse" /></ie:PageView>
		<ie:PageView runat="server"><portal:Node id="FulltextnodeAD" runat="server" NodeName="Adresář" /><portal:Node id="FulltextNodeDocuments" runat="server" NodeName="Dokumenty" Visible="false" /></ie:PageView>
	</ie:MultiPage>
</asp:Panel>
