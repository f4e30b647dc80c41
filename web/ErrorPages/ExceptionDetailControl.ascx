<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.ErrorPages.ExceptionDetailControl" %>
<%@ Register TagPrefix="crm" TagName="StackTrace" Src="~/ErrorPages/StackTraceControl.ascx" %>
<div class="ExceptionDetail">
	<%= ExceptionHeader %>
	<br />
	<crm:StackTrace id="StactTraceControl" runat="server" />
</div>
