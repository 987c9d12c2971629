<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="phylist.aspx.cs" Inherits="PRIRONOR.Web.admin.Phybution.phylist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>物流公司管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>名称</th><th>网址</th><th>说明</th><th>电话</th><th>操作</th></tr>
        <asp:Repeater ID="dlist" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("id") %></td><td><%# Eval("phyname") %></td><td><%# Eval("phyUrl") %></td><td><%# Eval("phydes") %></td><td><%# Eval("phyphon") %></td>
            <td><%# getvides(Eval("id").ToString()) %><a href="phylist.aspx?delid=<%# Eval("id") %>&amp;action=Del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    </form>
</body>
</html>
