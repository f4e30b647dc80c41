<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.ActivitiesForCustomer" %>
<%@ Register TagPrefix="act" TagName="ActivityList" Src="~/DesktopModules/Activities/ActivityBaseList.ascx" %>
<act:ActivityList id="CustomerActivityList1" runat="server" />
