<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Components.UserControls.DaySelector" %>
<%@ Register TagPrefix="uc" TagName="LabelEdit" Src="~/Components/UserControls/LabelEdit.ascx" %>
<uc:LabelEdit id="txtDate" runat="server" /><asp:ImageButton id="ImageButtonOpenCalendar" runat="server" ImageUrl="~/images/PortalCss/spacer.gif" AlternateText="..." CausesValidation="false" />
<asp:Calendar id="CalendarDate" runat="server" Visible="false" CssClass="Normal" />
