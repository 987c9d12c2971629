<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="MyFavourite.aspx.cs" Inherits="PRIRONOR.Web.User.Favourite.MyFavourite" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>我的收藏</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <table cellpadding="4" border="1">
        <tr><th>商品</th><th>价格(元)</th><th>会员价(元)</th><th>收藏时间</th><th>删除</th></tr>
        <asp:Repeater ID="orderlist" runat="server">
            <ItemTemplate>
        <tr><td><a href="../../Product/<%# GetPath(Eval("pid").ToString()) %>"><%# Eval("pname") %></a></td><td><%# Eval("price") %></td><td><%# Eval("vipprice") %></td><td><%# Eval("adddate") %></td>
            <td><a href="MyFavourite.aspx?id=<%# Eval("id") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
