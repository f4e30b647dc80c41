<%@ WebHandler Language="C#" Class="MapReport.MapHandler, MapReport" %>
