<%@ WebService Language="C#" Class="WebService.Contacts" %>
