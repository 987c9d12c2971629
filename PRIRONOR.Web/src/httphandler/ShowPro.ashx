<%@ WebHandler Language="C#" CodeBehind="ShowPro.ashx.cs" Class="PRIRONOR.Web.httphandler.ShowPro" %>
