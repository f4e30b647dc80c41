<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DHTMLeditor.InsertAnchor" %>
<html>
<head><title>Vložení odkazu</title><link rel="stylesheet" type="text/css" href="../Style/PortalCss.css" />
<script type="text/javascript">
function InitPage() { var a = window.dialogArguments; if (a && a.href) { document.forms[0].elements['AnchorUrl'].value = a.href; document.forms[0].elements['AnchorTarget'].value = a.target || ''; } }
// Returns the link as the editor inserts it: <A href="..." target="...">.
function InsertAnchor()
{
  var f = document.forms[0];
  if (f.elements['AnchorUrl'].value == '') { alert('Zadejte adresu odkazu!'); return; }
  var t = f.elements['AnchorTarget'].value;
  window.returnValue = '<A href="' + f.elements['AnchorUrl'].value.replace(/"/g, '&quot;') + '"' + (t != '' ? ' target="' + t + '"' : '') + '>';
  window.close();
}
</script>
</head>
<body id="BODY" runat="server">
<form id="Form1" method="post" runat="server">
<table class="Normal">
	<tr><td>Adresa</td><td><input type="text" name="AnchorUrl" size="50" class="NormalTextBox" /></td></tr>
	<tr><td>Cíl</td><td><select name="AnchorTarget"><option value="">stejné okno</option><option value="_blank">nové okno</option></select></td></tr>
</table>
<input type="button" value="Vložit" class="CommandButton" onclick="InsertAnchor()" /> <input type="button" value="Zrušit" class="CommandButton" onclick="window.close()" />
</form>
</body>
</html>
