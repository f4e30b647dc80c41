<%@ WebService Language="C#" Class="WebService.Centers" %>
