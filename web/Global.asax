<%@ Application Language="C#" Inherits="Dorledex.Global" %>
