<%@ Control Language="C#" AutoEventWireup="false" Inherits="Ixleria.Torlafen.Activities.Web.AllBusinessOpportunitiesForCurrentUser" %>
<%@ Register TagPrefix="act" TagName="BOList" Src="~/DesktopModules/Activities/ListBusinessOpportunity.ascx" %>
<act:BOList id="BOList" runat="server" />
