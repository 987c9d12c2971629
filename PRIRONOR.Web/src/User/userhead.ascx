<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="userhead.ascx.cs" Inherits="PRIRONOR.Web.User.userhead" %>
<div class="userhead">
    <a href="/">网站首页</a> |
    <a href="/User/index.aspx">会员中心</a> |
    <a href="/User/UserCart.aspx">我的购物车</a> |
    <a href="/User/Favourite/MyFavourite.aspx">我的收藏</a> |
    <a href="/User/Exit.ashx">退出</a>
</div>
