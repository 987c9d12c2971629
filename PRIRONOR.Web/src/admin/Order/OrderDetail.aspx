<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="OrderDetail.aspx.cs" Inherits="PRIRONOR.Web.admin.Order.OrderDetail" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单详情</title>
</head>
<body>
    <form id="form1" runat="server">
    <p>订单号：<asp:Label ID="msg" runat="server"></asp:Label></p>
    <table cellpadding="4" border="1">
        <tr><th>商品</th><th>数量</th><th>单价</th><th>处理</th><th>操作</th></tr>
        <asp:Repeater ID="productlist" runat="server">
            <ItemTemplate>
        <tr><td><a href="/Product/<%# GetPath(Eval("o_PID").ToString()) %>" target="_blank"><%# Eval("o_PName") %></a> <%# Eval("o_typestu") %></td><td><%# Eval("o_PSum") %></td><td><%# Eval("o_PPrice") %></td>
            <td><%# Eval("o_IsDeal").ToString() == "1" ? "<a href='OrderDetail.aspx?cartid=" + Eval("o_CartID") + "&action=deal&oid=" + Eval("o_ID") + "&deal=0'>已处理</a>" : "<a href='OrderDetail.aspx?cartid=" + Eval("o_CartID") + "&action=deal&oid=" + Eval("o_ID") + "&deal=1'>未处理</a>" %></td>
            <td><a href="OrderDetail.aspx?cartid=<%# Eval("o_CartID") %>&amp;action=del&amp;oid=<%# Eval("o_ID") %>">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Repeater ID="info" runat="server">
        <ItemTemplate>
    <table cellpadding="4">
        <tr><td>金额：</td><td><%# Eval("cart_Amount") %></td><td>下单时间：</td><td><%# Eval("cart_AddDate") %></td></tr>
        <tr><td>支付方式：</td><td><%# GetPayWayName(Eval("payway").ToString()) %></td><td>配送方式：</td><td><%# GetDeliveryName(Eval("delivery").ToString()) %></td></tr>
        <tr><td>付款：</td><td><%# Eval("cart_IsPay").ToString() == "1" ? "已付款" : "未付款" %></td><td>发货单号：</td><td><%# Eval("o_back") %></td></tr>
        <tr><td>收货人：</td><td><%# Eval("suser") %></td><td>电话：</td><td><%# Eval("stel") %> <%# Eval("stel2") %></td></tr>
        <tr><td>地址：</td><td><%# Eval("saddr") %></td><td>邮编：</td><td><%# Eval("spost") %></td></tr>
        <tr><td>邮箱：</td><td><%# Eval("semail") %></td><td>留言：</td><td><%# Eval("cart_Des") %></td></tr>
    </table>
        </ItemTemplate>
    </asp:Repeater>
    <p>订单批注：<asp:Label ID="msgpz" runat="server" ForeColor="Red"></asp:Label><br />
        <asp:TextBox ID="pz" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox><br />
        <asp:Button ID="Button1" runat="server" Text="提交批注" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>
