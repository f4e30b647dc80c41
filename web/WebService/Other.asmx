<%@ WebService Language="C#" Class="WebService.Other" %>
