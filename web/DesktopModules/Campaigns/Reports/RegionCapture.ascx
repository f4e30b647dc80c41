<%@ Control Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.DesktopModules.Campaigns.Reports.RegionCapture" %>
<%@ Register TagPrefix="cc" Namespace="ASPNetPortal.Components.WebControls" Assembly="Dorledex" %>
<%-- a plain stand-in for the screen-capture ActiveX of the button: its Capture opens the picture of the captured map, to be saved --%>
<span id="imageCapture" runat="server"></span>
<script type="text/javascript">
document.getElementById('<%= imageCapture.ClientID %>').Capture = function() {
	window.open(document.getElementById('<%= Parent.FindControl(TargetID).ClientID %>').getElementsByTagName('img')[0].src);
};
</script>
<cc:ImageCaptureButton id="imageCaptureButton" runat="server" ImageCaptureObjectID="imageCapture" class="CommandButton" />
