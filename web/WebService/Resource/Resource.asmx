<%@ WebService Language="C#" Class="ASPNetPortal.WebService.Resource.Resource" %>
