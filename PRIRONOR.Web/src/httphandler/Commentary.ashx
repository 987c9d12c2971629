<%@ WebHandler Language="C#" CodeBehind="Commentary.ashx.cs" Class="PRIRONOR.Web.httphandler.Commentary" %>
