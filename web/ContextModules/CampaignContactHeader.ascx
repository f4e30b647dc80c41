<%@ Control Language="C#" %>
