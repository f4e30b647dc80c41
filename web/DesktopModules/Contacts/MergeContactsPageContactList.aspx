<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Contacts.MergeContactsPageContactList" %>
<%@ Register TagPrefix="uc" TagName="Firms" Src="~/DesktopModules/Contacts/Firms.ascx" %>
<html>
<head>
	<title>CRM</title>
	<link rel="stylesheet" type="text/css" href="../../Style/PortalCss.css" />
	<script type="text/javascript">
	// the dialog (ModalDialog.aspx, this page's frame host) returns the first contact selected in the list
	function Assign() {
		var selected = document.getElementById('AllFirmsList_AllFirms_SelectedIDs').value;
		if (selected.length == 0)
			return;
		var host = window.parent != window ? window.parent : window;
		host.returnValue = selected.split(',')[0];
		host.close();
	}
	</script>
</head>
<body>
<form id="Form1" method="post" runat="server">
	<uc:Firms id="AllFirmsList" runat="server" />
</form>
</body>
</html>
