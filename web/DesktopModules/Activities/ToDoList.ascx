<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.ToDoList" %>
<%@ Register TagPrefix="act" TagName="ActivityList" Src="~/DesktopModules/Activities/ActivityBaseList.ascx" %>
<div class="ToDoList"><span class="SubHead"><%= Talteria.CRM.Core.Localization.Translator.ReturnLocString("ACT_ToDoList_Title") %></span>
<act:ActivityList id="ActivityListBase" runat="server" />
</div>
