<%@ WebHandler Language="C#" CodeBehind="prosounr.ashx.cs" Class="PRIRONOR.Web.httphandler.prosounr" %>
