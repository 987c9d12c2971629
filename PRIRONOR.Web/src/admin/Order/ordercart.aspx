<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ordercart.aspx.cs" Inherits="PRIRONOR.Web.admin.Order.ordercart" %>
<%@ Register Assembly="dotnetCHARTING" Namespace="dotnetCHARTING" TagPrefix="dotnet" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单统计图</title>
</head>
<body>
    <form id="form1" runat="server">
    <p>年份：<asp:DropDownList ID="dborderyeal" runat="server"></asp:DropDownList>
        月份：<asp:DropDownList ID="dbordermath" runat="server"><asp:ListItem Value="0">全年</asp:ListItem>
            <asp:ListItem>1</asp:ListItem><asp:ListItem>2</asp:ListItem><asp:ListItem>3</asp:ListItem><asp:ListItem>4</asp:ListItem>
            <asp:ListItem>5</asp:ListItem><asp:ListItem>6</asp:ListItem><asp:ListItem>7</asp:ListItem><asp:ListItem>8</asp:ListItem>
            <asp:ListItem>9</asp:ListItem><asp:ListItem>10</asp:ListItem><asp:ListItem>11</asp:ListItem><asp:ListItem>12</asp:ListItem></asp:DropDownList>
        <asp:Button ID="addArtBtn" runat="server" Text="查询" OnClick="addArtBtn_Click" /></p>
    <dotnet:Chart ID="Chart1" runat="server" />
    <p>订单总数：<span id="numberall"><%= numberall %></span> 订单总额：<span id="priceall"><%= priceall %></span>
        已完成订单：<span id="doubs"><%= doubs %></span> 已完成金额：<span id="userall"><%= userall %></span></p>
    <table cellpadding="4" border="1">
        <tr><th>订单号</th><th>会员</th><th>金额</th><th>支付方式</th><th>物流公司</th><th>下单时间</th></tr>
        <asp:Repeater ID="orderlist" runat="server">
            <ItemTemplate>
        <tr><td><a href="OrderDetail.aspx?cartid=<%# Eval("cart_ID") %>"><%# Eval("cart_OrderNo") %></a></td><td><%# ShowUserName(Eval("cart_UID").ToString()) %></td>
            <td><%# GetMoney(Eval("cart_Amount").ToString(), Eval("delivery").ToString()) %></td><td><%# GetPayWayName(Eval("payway").ToString()) %></td>
            <td><%# GetDeliveryName(Eval("delivery").ToString()) %></td><td><%# Eval("cart_AddDate") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
