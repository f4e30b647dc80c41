<%@ Page Language="C#" AutoEventWireup="false" Inherits="Talteria.CRM.Dorledex.AboutPage" %>
