<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.AboutHeader" %>
<div class="Head"><%= License == null ? string.Empty : License.ApplicationName %></div>
