<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.DesktopModules.Activities.BusinessQualityListEditor" %>
<%@ Register TagPrefix="uc" TagName="ListEditor" Src="~/DesktopModules/Customization/ListEditor.ascx" %>
<uc:ListEditor id="ListEditor" runat="server" TableName="ACT_Quality" />
