<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="welcome.aspx.cs" Inherits="PRIRONOR.Web.admin.welcome" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>管理工作台</title>
</head>
<body>
    <form id="form1" runat="server">
    <table width="98%" cellpadding="4" border="1" style="border-collapse:collapse">
        <tr><td colspan="2"><b>网站信息</b>：<%= sysweb %></td></tr>
        <tr><td>未付款订单：<span id="orderno"><%= orderno %></span></td><td>已付款未发货订单：<span id="orders"><%= orders %></span></td></tr>
        <tr><td>今日订单：<span id="order"><%= order %></span></td><td>会员总数：<span id="vipuser"><%= vipuser %></span></td></tr>
        <tr><td>今日新会员：<span id="users"><%= users %></span></td><td>未回复留言：<span id="userMsg"><%= userMsg %></span></td></tr>
        <tr><td>版本：<%= typename %></td><td>日期：<%= times %>&nbsp;&nbsp;您的IP：<%= getIp() %></td></tr>
    </table>
    </form>
</body>
</html>
