<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionWSLookUpControlFirms" %>
<%@ Register TagPrefix="uc" TagName="WebServiceLookup" Src="~/Components/UserControls/WebServiceLookup.ascx" %>
<asp:Label id="LblWSLookupFirms" runat="server" CssClass="UDFlabel" />
<uc:WebServiceLookup id="WebServiceLookupFirms" runat="server" />
