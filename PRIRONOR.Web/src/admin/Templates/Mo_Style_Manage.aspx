<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../../RalreVan/Web/admin/Templates/Css_Manage.aspx.cs" Inherits="RalreVan.Web.admin.Templates.Mo_Style_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>CSS样式管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>名称</th><th>文件</th><th>模板方案</th><th>默认</th><th>操作</th></tr>
        <asp:Repeater ID="Css_List" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("Css_ID") %></td><td><%# Eval("Css_Name") %></td><td><a href="../../Skins/Css/<%# Eval("Css_FileName") %>.css"><%# Eval("Css_FileName") %>.css</a></td>
            <td><%# ShowTP(Eval("Css_TP").ToString()) %></td><td><%# Eval("Css_IsDefault").ToString() == "1" ? "是" : "否" %></td>
            <td><a href="Mo_Style_Modi.aspx?Css_ID=<%# Eval("Css_ID") %>">修改</a>
                <a href="Mo_Style_Manage.aspx?Css_ID=<%# Eval("Css_ID") %>&amp;cssName=<%# Server.UrlEncode(Eval("Css_FileName").ToString()) %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    </form>
</body>
</html>
