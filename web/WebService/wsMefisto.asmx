<%@ WebService Language="C#" Class="WebService.Mefisto" %>
