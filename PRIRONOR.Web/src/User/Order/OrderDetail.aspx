<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderDetail.aspx.cs" Inherits="PRIRONOR.Web.User.Order.OrderDetail" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单详情</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <p><asp:Label ID="msg" runat="server"></asp:Label></p>
    <table cellpadding="4" border="1">
        <tr><th>商品</th><th>数量</th><th>单价(元)</th></tr>
        <asp:Repeater ID="productlist" runat="server">
            <ItemTemplate>
        <tr><td><a href="../../Product/<%# GetPath(Eval("o_PID").ToString()) %>"><%# Eval("o_PName") %></a></td><td><%# Eval("o_PSum") %></td><td><%# Eval("o_PPrice") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Repeater ID="info" runat="server">
        <ItemTemplate>
    <table cellpadding="4">
        <tr><td>订单号：</td><td><%# Eval("cart_OrderNo") %></td></tr>
        <tr><td>金额(元)：</td><td><%# GetMoney(Eval("cart_Amount").ToString(), Eval("delivery").ToString()) %></td></tr>
        <tr><td>支付方式：</td><td><%# GetPayWayName(Eval("payway").ToString()) %></td></tr>
        <tr><td>配送方式：</td><td><%# GetDeliveryName(Eval("delivery").ToString()) %></td></tr>
        <tr><td>收货人：</td><td><%# Eval("suser") %></td></tr>
        <tr><td>电话：</td><td><%# Eval("stel") %> <%# Eval("stel2") %></td></tr>
        <tr><td>地址：</td><td><%# Eval("saddr") %> <%# Eval("spost") %></td></tr>
        <tr><td>电子邮箱：</td><td><%# Eval("semail") %></td></tr>
        <tr><td>备注：</td><td><%# Eval("cart_Des") %></td></tr>
        <tr><td>下单时间：</td><td><%# Eval("cart_AddDate") %></td></tr>
    </table>
        </ItemTemplate>
    </asp:Repeater>
    </form>
</body>
</html>
