<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.ShowLicense" %>
