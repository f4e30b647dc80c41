<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.ActivitiesForPerson" %>
<%@ Register TagPrefix="act" TagName="ActivityList" Src="~/DesktopModules/Activities/ActivityBaseList.ascx" %>
<act:ActivityList id="BaseActivityList" runat="server" />
