<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LoginLog.aspx.cs" Inherits="PRIRONOR.Web.admin.Loginlog.LoginLog" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>登录日志</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>用户名</th><th>IP</th><th>登录时间</th><th>结果</th><th>删除</th></tr>
        <asp:Repeater ID="jobList" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("ID") %></td><td><%# Eval("userName") %></td><td><%# Eval("loginIP") %></td><td><%# Eval("loginInTime") %></td><td><%# Eval("loginResult") %></td>
            <td><a href="LoginLog.aspx?ID=<%# Eval("ID") %>">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <asp:Button ID="clearnBtn" runat="server" Text="清空日志" OnClick="clearnBtn_Click" />
    </form>
</body>
</html>
