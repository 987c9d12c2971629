<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Receiving.cs" Inherits="PRIRONOR.Web.User.Info.Receiving" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>收货地址</title>
</head>
<body>
    <form id="Form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <p><%= username %> 的收货地址</p>
    <table cellpadding="4" border="1">
        <tr><th>收货人</th><th>电话</th><th>地址</th><th>电子邮箱</th><th>默认</th><th>操作</th></tr>
        <asp:Repeater ID="orderlist" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("uname") %></td><td><%# Eval("uphont") %></td><td><%# Eval("uades") %></td><td><%# Eval("uemail") %></td>
            <td><%# Eval("flag").ToString() == "1" ? "是" : "" %></td>
            <td><a href="Receiving_Modi.aspx?dressid=<%# Eval("id") %>">修改</a> <a href="Receiving.aspx?dsid=<%# Eval("id") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
