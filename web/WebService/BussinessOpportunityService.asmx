<%@ WebService Language="C#" Class="WebService.BusinessOpportunity" %>
