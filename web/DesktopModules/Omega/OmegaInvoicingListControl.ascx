<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Omega.OmegaInvoicingListControl" %>
<%@ Register TagPrefix="dx" TagName="InvoicingList" Src="~/DesktopModules/Omega/OmegaInvoicingBaseListControl.ascx" %>
<dx:InvoicingList id="InvoicingList" runat="server" Periodical="false" />
<dx:InvoicingList id="InvoicingListPeriodical" runat="server" Periodical="true" />
