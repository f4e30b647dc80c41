<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.PermissionEditor" %>
<%@ Register TagPrefix="uc" TagName="DepartmentChooser" Src="~/Components/UserControls/DepartmentChooser.ascx" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<html>
<head><title><%= ASPNetPortal._.__["PERMISSIONEDITOR_Title"] %></title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" /></head>
<body>
<form id="Form1" method="post" runat="server">
<uc:DepartmentChooser id="DepartmentChooser" runat="server" />
<cc:Button id="ButtonOk" runat="server" class="CommandButton">OK</cc:Button>
</form>
</body>
</html>
