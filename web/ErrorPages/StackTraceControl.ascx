<%@ Control Language="C#" AutoEventWireup="false" Inherits="Dorledex.ErrorPages.StackTraceControl" %>
<div class="StackTrace"><%= StactTrace %></div>
