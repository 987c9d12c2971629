<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="index.2.aspx.cs" Inherits="PRIRONOR.Web.User.Index" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员中心</title>
</head>
<body>
    <form id="Form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <div class="usermain">
        <p><%= username %>（<%= name %>），欢迎回到会员中心！您已登录 <%= Longin %> 次，上次登录：<%= date %>。
            您有 <%= no %> 个订单，<%= num %> 条留言已回复。
            <asp:LinkButton ID="goout" runat="server" OnClick="goout_Click">退出登录</asp:LinkButton></p>
        <h3>我的订单</h3>
        <table cellpadding="4" border="1">
            <tr><th>订单号</th><th>金额(元)</th><th>下单时间</th><th>状态</th><th>详情</th></tr>
            <asp:Repeater ID="respcar" runat="server">
                <ItemTemplate>
            <tr><td><%# Eval("cart_OrderNo") %></td><td><%# Eval("cart_Amount") %></td><td><%# Eval("cart_AddDate") %></td>
                <td><%# GetSureOrder(Eval("cart_IsPay").ToString(), Eval("isfa").ToString()) %></td>
                <td><a href="Order/OrderDetail.aspx?od=<%# Eval("cart_ID") %>&amp;on=<%# Eval("cart_OrderNo") %>">查看</a></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <div><%= ShowPageText %></div>
        <h3>新闻</h3>
        <ul><%= getnew() %></ul>
        <h3>公告</h3>
        <ul><%= getno() %></ul>
    </div>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
