<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.AllBusinessOpportunities" %>
<%@ Register TagPrefix="act" TagName="BOList" Src="~/DesktopModules/Activities/ListBusinessOpportunityForAllUsers.ascx" %>
<act:BOList id="BOList" runat="server" />
