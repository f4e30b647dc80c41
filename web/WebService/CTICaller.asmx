<%@ WebService Language="C#" Class="Talteria.CRM.Dorledex.WebService.CTICaller" %>
