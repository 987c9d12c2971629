<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Order.aspx.cs" Inherits="PRIRONOR.Web.Shopping.Order" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单查询</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <p><asp:Label ID="msg" runat="server"></asp:Label>
        订单号：<asp:TextBox ID="no" runat="server" MaxLength="25"></asp:TextBox>
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="no" ErrorMessage="请输入订单号"></asp:RequiredFieldValidator>
        <asp:Button ID="searchBtn" runat="server" Text="查询" OnClick="searchBtn_Click" /></p>
    <asp:Repeater ID="orders" runat="server">
        <ItemTemplate>
    <table cellpadding="4">
        <tr><td>订单号：</td><td><%# Eval("cart_OrderNo") %></td></tr>
        <tr><td>金额(元)：</td><td><%# Eval("cart_Amount") %></td></tr>
        <tr><td>下单时间：</td><td><%# Eval("cart_AddDate") %></td></tr>
        <tr><td>支付方式：</td><td><%# GetPayWayName(Eval("payway").ToString()) %></td></tr>
        <tr><td>配送方式：</td><td><%# GetDeliveryName(Eval("delivery").ToString()) %></td></tr>
        <tr><td>收货人：</td><td><%# Eval("suser") %> <%# Eval("stel") %> <%# Eval("saddr") %></td></tr>
    </table>
    <%# GetOrder(Eval("cart_ID").ToString()) %>
        </ItemTemplate>
    </asp:Repeater>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
