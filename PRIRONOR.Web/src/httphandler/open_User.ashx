<%@ WebHandler Language="C#" CodeBehind="open_User.ashx.cs" Class="PRIRONOR.Web.httphandler.open_User" %>
