<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Delivery_Manage.aspx.cs" Inherits="PRIRONOR.Web.admin.PayType.Delivery_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>配送方式管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>名称</th><th>说明</th><th>启用</th><th>操作</th></tr>
        <asp:Repeater ID="dlist" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("id") %></td><td><%# Eval("dname") %></td><td><%# Eval("ddes") %></td><td><%# Eval("flag").ToString() == "1" ? "是" : "否" %></td>
            <td><a href="Delivery_Modi.aspx?id=<%# Eval("id") %>">修改</a> <a href="Delivery_Manage.aspx?delid=<%# Eval("id") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    </form>
</body>
</html>
