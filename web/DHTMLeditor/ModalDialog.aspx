<%@ Page Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DHTMLeditor.ModalDialog" %>
<html>
<head><title id="DocumentTitle" runat="server"></title>
<script type="text/javascript">
// The dialog page in the frame sets window.returnValue and closes; the frame's value is handed on to the opener.
function ReturnFrameValue() { window.returnValue = frames[0].returnValue; window.close(); }
</script>
</head>
<body id="HTMLBody" runat="server" style="margin:0">
<iframe id="HTMLIFrame" runat="server" width="100%" height="100%" frameborder="0"></iframe>
</body>
</html>
