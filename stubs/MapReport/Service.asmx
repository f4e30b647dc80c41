<%@ WebService Language="C#" Class="MapReport.Service, MapReport" %>
