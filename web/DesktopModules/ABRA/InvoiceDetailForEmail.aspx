<%@ Page Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.ABRA.CreateInvoice" %>
<!-- #include file="CreateInvoiceForm.inc" -->
