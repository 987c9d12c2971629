<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="condfiglist.aspx.cs" Inherits="PRIRONOR.Web.admin.Config.condfiglist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网站配置列表</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>网站名称</th><th>网站地址</th><th>公司名称</th><th>删除</th></tr>
        <asp:Repeater ID="userlist" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("id") %></td><td><%# Eval("webName") %></td><td><%# Eval("webUrl") %></td><td><%# Eval("companyName") %></td>
            <td><a href="condfiglist.aspx?cid=<%# Eval("id") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
