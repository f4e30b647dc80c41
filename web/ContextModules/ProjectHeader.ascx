<%@ Control Language="C#" %>
<%-- shown by CRMWebControl on a page of a project (Dorledex.DesktopModules.SEP.ICRMSepPage) --%>
<% Dorledex.Projects.Entities.IProject project = ((Dorledex.DesktopModules.SEP.ICRMSepPage)Page).Project; %>
<span class="SubHead"><%= Server.HtmlEncode(project.Name) %></span> <span class="Normal"><%= Server.HtmlEncode(project.CustomerName) %></span>
