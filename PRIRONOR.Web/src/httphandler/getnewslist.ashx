<%@ WebHandler Language="C#" CodeBehind="getnewslist.ashx.cs" Class="PRIRONOR.Web.httphandler.getnewslist" %>
