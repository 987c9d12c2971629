<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mo_Dynamic_Manage.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_Dynamic_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>动态页管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>页面名称</th><th>动态名称</th><th>日期</th><th>操作</th></tr>
        <asp:Repeater ID="DynamicPage_List" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("DynamicPage_ID") %></td><td><%# Eval("DynamicPage_Name") %></td><td><%# Eval("Dyname_Name") %></td><td><%# Eval("DynamicPage_Date") %></td>
            <td><a href="../../Dynamic.aspx?<%# Eval("DynamicPage_ID") %>" target="_blank">查看</a>
                <a href="Mo_Dynamic_Modi.aspx?dyID=<%# Eval("DynamicPage_ID") %>">修改</a>
                <a href="Mo_Dynamic_Manage.aspx?dyID=<%# Eval("DynamicPage_ID") %>&amp;delaction=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
