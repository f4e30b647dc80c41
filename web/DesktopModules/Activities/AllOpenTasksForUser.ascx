<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.DesktopModules.Activities.AllOpenTasksForUser" %>
<%@ Register TagPrefix="act" TagName="ActivityList" Src="~/DesktopModules/Activities/ActivityBaseList.ascx" %>
<act:ActivityList id="BaseActivityList" runat="server" />
