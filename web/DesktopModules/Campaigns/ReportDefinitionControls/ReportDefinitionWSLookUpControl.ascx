<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Campaigns.ReportDefinitionControls.ReportDefinitionWSLookUpControl" %>
<%@ Register TagPrefix="uc" TagName="WebServiceLookup" Src="~/Components/UserControls/WebServiceLookup.ascx" %>
<asp:Label id="LblWSLookupPersons" runat="server" CssClass="UDFlabel" />
<uc:WebServiceLookup id="WebServiceLookupPersons" runat="server" />
