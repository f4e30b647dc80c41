<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.Admin.TabLayout" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%@ Register TagPrefix="crm" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<%@ Register TagPrefix="crm" TagName="ModuleChooser" Src="~/Admin/ModuleChooser.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
</head>
<body>
<form id="Form1" method="post" runat="server">
<table class="Normal" cellpadding="3">
	<tr><td colspan="2" class="Head"><asp:Label id="LabelTabName" runat="server">Nastavení stránky</asp:Label></td></tr>
	<asp:Repeater id="repNames" runat="server">
		<ItemTemplate><tr><td><asp:Label id="lblCultureName" runat="server" Text='<%# DataBinder.Eval(Container.DataItem, "Name") %>' /></td>
		<td><asp:Label id="lblEdit" runat="server" /><crm:LabelEdit id="tabName" runat="server" />
		<asp:TextBox id="txtTabTitle1" runat="server" CssClass="NormalTextBox" /> <asp:TextBox id="txtTabTitle2" runat="server" CssClass="NormalTextBox" /></td></tr></ItemTemplate>
	</asp:Repeater>
	<tr><td>Zobrazit</td><td><asp:CheckBox id="tabVisible" runat="server" /></td></tr>
	<tr><td>Mobilní zařízení</td><td><asp:CheckBox id="showMobile" runat="server" /> <asp:TextBox id="mobileTabName" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Styl</td><td><asp:TextBox id="chosenCSS" runat="server" CssClass="NormalTextBox" /></td></tr>
	<tr><td>Prohlížet</td><td><asp:CheckBoxList id="authRoles" runat="server" RepeatDirection="Horizontal" /></td></tr>
	<tr><td>Upravovat</td><td><asp:CheckBoxList id="editRoles" runat="server" RepeatDirection="Horizontal" /></td></tr>
	<tr><td>Spravovat</td><td><asp:CheckBoxList id="adminRoles" runat="server" RepeatDirection="Horizontal" /></td></tr>
	<%-- the choosers share one site-map script, which carries the first one's settings: both list the modules as modules, whose ids "add existing" takes --%>
	<tr id="TRbanner" runat="server"><td>Banner</td><td><asp:TextBox id="TopBanner" runat="server" CssClass="NormalTextBox" /> <crm:ModuleChooser id="BannerLink" runat="server" ShowSiteMapModules="True" /></td></tr>
	<tr><td>Rozvržení</td><td><asp:DropDownList id="LayoutTypeDrop" runat="server" AutoPostBack="true">
		<asp:ListItem Value="1">1</asp:ListItem><asp:ListItem Value="2">2</asp:ListItem><asp:ListItem Value="3">3</asp:ListItem>
		<asp:ListItem Value="4">4</asp:ListItem><asp:ListItem Value="5">5</asp:ListItem><asp:ListItem Value="6">6</asp:ListItem>
		<asp:ListItem Value="7">7</asp:ListItem><asp:ListItem Value="8">8</asp:ListItem><asp:ListItem Value="9">9</asp:ListItem>
	</asp:DropDownList></td></tr>
	<tr><td><asp:Label id="LabelModuleTitle" runat="server">Nový modul</asp:Label></td><td>
		<asp:DropDownList id="moduleType" runat="server" DataTextField="FriendlyName" DataValueField="ModuleDefID" AutoPostBack="true" />
		<asp:TextBox id="moduleTitle" runat="server" CssClass="NormalTextBox" />
		<asp:LinkButton id="AddModuleBtn" runat="server" CssClass="CommandButton">Přidat</asp:LinkButton>
		<asp:CustomValidator id="ModuleTypeDropDownListCustomValidator" runat="server" OnServerValidate="ValidateModuleInput" Display="Dynamic" CssClass="NormalRed" ErrorMessage="Vyberte typ modulu." /></td></tr>
	<tr><td>Existující modul</td><td>
		<crm:ModuleChooser id="ExistingModulechooser" runat="server" ShowSiteMapModules="True" />
		<asp:LinkButton id="AddExistingLB" runat="server" CssClass="CommandButton">Přidat</asp:LinkButton>
		<asp:CustomValidator id="ModuleTypeModuleChooserCustomValidator" runat="server" OnServerValidate="ValidateModuleInputExist" Display="Dynamic" CssClass="NormalRed" ErrorMessage="Vyberte modul." /></td></tr>
</table>
<table class="Normal" cellpadding="3">
	<tr><td colspan="3">
		<table id="topPaneTable" runat="server" class="Normal"><tr><td>
			<asp:ListBox id="topPane" runat="server" Rows="6" Width="170" DataSource="<%# topList %>" DataTextField="ModuleTitle" DataValueField="ModuleId" />
		</td><td valign="top">
			<asp:ImageButton id="TopUpBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" CommandName="up" CommandArgument="topPane" AlternateText="Up" /><br />
			<asp:ImageButton id="TopDownBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" CommandName="down" CommandArgument="topPane" AlternateText="Down" /><br />
			<asp:ImageButton id="TopBelowBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" sourcepane="topPane" targetpane="bottomPane" AlternateText="Below" /><br />
			<asp:ImageButton id="TopEditBtn" runat="server" ImageUrl="~/images/PortalCss/edit.gif" CommandArgument="topPane" AlternateText="Edit" /><br />
			<cc:Button id="TopDeleteBtn" runat="server">X</cc:Button>
		</td></tr></table>
	</td></tr>
	<tr><td valign="top">
		<table id="leftPaneTable" runat="server" class="Normal"><tr><td>
			<asp:ListBox id="leftPane" runat="server" Rows="6" Width="170" DataSource="<%# leftList %>" DataTextField="ModuleTitle" DataValueField="ModuleId" />
		</td><td valign="top">
			<asp:ImageButton id="LeftUpBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" CommandName="up" CommandArgument="leftPane" AlternateText="Up" /><br />
			<asp:ImageButton id="LeftDownBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" CommandName="down" CommandArgument="leftPane" AlternateText="Down" /><br />
			<span id="SpanLeftAbove" runat="server"><asp:ImageButton id="LeftAboveBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" sourcepane="leftPane" targetpane="topPane" AlternateText="Above" /></span><br />
			<span id="SpanLeftBelow" runat="server"><asp:ImageButton id="LeftBelowBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" sourcepane="leftPane" targetpane="bottomPane" AlternateText="Below" /></span><br />
			<asp:ImageButton id="LeftRightBtn" runat="server" ImageUrl="~/images/PortalCss/right.gif" sourcepane="leftPane" targetpane="rightPane" AlternateText="Right" /><br />
			<asp:ImageButton id="LeftEditBtn" runat="server" ImageUrl="~/images/PortalCss/edit.gif" CommandArgument="leftPane" AlternateText="Edit" /><br />
			<cc:Button id="LeftDeleteBtn" runat="server">X</cc:Button>
		</td></tr></table>
	</td><td valign="top">
		<table id="contentPaneTable" runat="server" class="Normal"><tr><td>
			<asp:ListBox id="contentPane" runat="server" Rows="6" Width="170" DataSource="<%# contentList %>" DataTextField="ModuleTitle" DataValueField="ModuleId" />
		</td><td valign="top">
			<asp:ImageButton id="ContentUpBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" CommandName="up" CommandArgument="contentPane" AlternateText="Up" /><br />
			<asp:ImageButton id="ContentDownBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" CommandName="down" CommandArgument="contentPane" AlternateText="Down" /><br />
			<span id="SpanContentAbove" runat="server"><asp:ImageButton id="ContentAboveBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" sourcepane="contentPane" targetpane="topPane" AlternateText="Above" /></span><br />
			<span id="SpanContentBelow" runat="server"><asp:ImageButton id="ContentBelowBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" sourcepane="contentPane" targetpane="bottomPane" AlternateText="Below" /></span><br />
			<span id="SpanContentLeft" runat="server"><asp:ImageButton id="ContentLeftBtn" runat="server" ImageUrl="~/images/PortalCss/left.gif" sourcepane="contentPane" targetpane="leftPane" AlternateText="Left" /></span><br />
			<span id="SpanContentRight" runat="server"><asp:ImageButton id="ContentRightBtn" runat="server" ImageUrl="~/images/PortalCss/right.gif" sourcepane="contentPane" targetpane="rightPane" AlternateText="Right" /></span><br />
			<asp:ImageButton id="ContentEditBtn" runat="server" ImageUrl="~/images/PortalCss/edit.gif" CommandArgument="contentPane" AlternateText="Edit" /><br />
			<cc:Button id="ContentDeleteBtn" runat="server">X</cc:Button>
		</td></tr></table>
	</td><td valign="top">
		<table id="rightPaneTable" runat="server" class="Normal"><tr><td>
			<asp:ListBox id="rightPane" runat="server" Rows="6" Width="170" DataSource="<%# rightList %>" DataTextField="ModuleTitle" DataValueField="ModuleId" />
		</td><td valign="top">
			<asp:ImageButton id="RightUpBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" CommandName="up" CommandArgument="rightPane" AlternateText="Up" /><br />
			<asp:ImageButton id="RightDownBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" CommandName="down" CommandArgument="rightPane" AlternateText="Down" /><br />
			<span id="SpanRightAbove" runat="server"><asp:ImageButton id="RightAboveBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" sourcepane="rightPane" targetpane="topPane" AlternateText="Above" /></span><br />
			<span id="SpanRightBelow" runat="server"><asp:ImageButton id="RightBelowBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" sourcepane="rightPane" targetpane="bottomPane" AlternateText="Below" /></span><br />
			<asp:ImageButton id="RightLeftBtn" runat="server" ImageUrl="~/images/PortalCss/left.gif" sourcepane="rightPane" targetpane="leftPane" AlternateText="Left" /><br />
			<asp:ImageButton id="RightEditBtn" runat="server" ImageUrl="~/images/PortalCss/edit.gif" CommandArgument="rightPane" AlternateText="Edit" /><br />
			<cc:Button id="RightDeleteBtn" runat="server">X</cc:Button>
		</td></tr></table>
	</td></tr>
	<tr><td colspan="3">
		<table id="bottomPaneTable" runat="server" class="Normal"><tr><td>
			<asp:ListBox id="bottomPane" runat="server" Rows="6" Width="170" DataSource="<%# bottomList %>" DataTextField="ModuleTitle" DataValueField="ModuleId" />
		</td><td valign="top">
			<asp:ImageButton id="BottomUpBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" CommandName="up" CommandArgument="bottomPane" AlternateText="Up" /><br />
			<asp:ImageButton id="BottomDownBtn" runat="server" ImageUrl="~/images/PortalCss/down.gif" CommandName="down" CommandArgument="bottomPane" AlternateText="Down" /><br />
			<asp:ImageButton id="BottomAboveBtn" runat="server" ImageUrl="~/images/PortalCss/up.gif" sourcepane="bottomPane" targetpane="topPane" AlternateText="Above" /><br />
			<asp:ImageButton id="BottomEditBtn" runat="server" ImageUrl="~/images/PortalCss/edit.gif" CommandArgument="bottomPane" AlternateText="Edit" /><br />
			<cc:Button id="BottomDeleteBtn" runat="server">X</cc:Button>
		</td></tr></table>
	</td></tr>
</table>
<asp:LinkButton id="applyBtn" runat="server" CssClass="CommandButton">Uložit</asp:LinkButton>
<asp:LinkButton id="cancelBtn" runat="server" CssClass="CommandButton" CausesValidation="false">Zpět</asp:LinkButton>
</form>
</body>
</html>
