<%@ WebService Language="C#" Class="WebService.Dependencies" %>
