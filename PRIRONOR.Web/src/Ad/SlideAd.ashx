<%@ WebHandler Language="C#" CodeBehind="SlideAd.ashx.cs" Class="PRIRONOR.Web.Ad.SlideAd" %>
