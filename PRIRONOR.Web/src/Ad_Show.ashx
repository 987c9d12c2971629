<%@ WebHandler Language="C#" CodeBehind="Ad_Show.ashx.cs" Class="PRIRONOR.Web.Ad_Show" %>
