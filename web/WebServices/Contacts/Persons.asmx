<%@ WebService Language="C#" Class="ASPNetPortal.WebServices.Contacts.Persons" %>
