<%@ WebHandler Language="C#" CodeBehind="news1.ashx.cs" Class="PRIRONOR.Web.Channel.news.news1" %>
