<%@ WebService Language="C#" Class="TALTERIA.CRM.Dorledex.WebService.CRM4Outlook" %>
