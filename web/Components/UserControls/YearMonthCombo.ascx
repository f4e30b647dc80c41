<%@ Control Language="C#" AutoEventWireup="false" Inherits="ASPNetPortal.Components.WebControls.YearMonthCombo" %>
