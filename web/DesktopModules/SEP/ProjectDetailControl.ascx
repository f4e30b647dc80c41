<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.SEP.ProjectDetailControl" %>
<div id="Toolbar" runat="server" class="Toolbar">
	<asp:HyperLink id="HyperLinkFirm" runat="server" CssClass="CommandButton" />
</div>
<div id="Content" runat="server">
<table class="Normal">
	<tr><td class="SubHead"><%= _["PROJ_ProjectDetail_Name"] %></td><td><asp:Label id="LabelName" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= _["PROJ_ProjectDetail_ProjectType"] %></td><td><asp:Label id="LabelProjectType" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= _["PROJ_ProjectDetail_Firm"] %></td><td><asp:Label id="LabelCustomer" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= _["PROJ_ProjectDetail_Businessman"] %></td><td><asp:Label id="LabelBusinessman" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= _["PROJ_ProjectDetail_Budget"] %></td><td><asp:Label id="LabelBudget" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= _["PROJ_ProjectDetail_BusinessOpportunity"] %></td><td><asp:Label id="LabelBusinessOpportunity" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= _["PROJ_ProjectDetail_Description"] %></td><td><asp:Label id="LabelDescription" runat="server" /></td></tr>
	<tr><td class="SubHead"><%= _["PROJ_ProjectDetail_Created"] %></td><td><asp:Label id="LabelCreated" runat="server" /></td></tr>
</table>
</div>
