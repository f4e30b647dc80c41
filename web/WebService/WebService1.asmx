<%@ WebService Language="C#" Class="WebService.WorkFlow" %>
