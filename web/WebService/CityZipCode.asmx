<%@ WebService Language="C#" Class="WebService.CityZipCode" %>
