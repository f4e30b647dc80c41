<%@ Page Language="C#" AutoEventWireup="false" Inherits="TALTERIA.CRM.Dorledex.DesktopModules.Activities.Reports.GetCSVData" %>
