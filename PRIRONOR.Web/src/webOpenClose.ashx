<%@ WebHandler Language="C#" CodeBehind="webOpenClose.ashx.cs" Class="PRIRONOR.Web.webOpenClose" %>
