<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mo_Manage.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>模板方案管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <div>当前使用方案：<%= nowTp %></div>
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>名称</th><th>描述</th><th>状态</th><th>操作</th></tr>
        <asp:Repeater ID="Templates_List" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("TP_ID") %></td><td><%# Eval("TP_Name") %></td><td><%# Eval("TP_Des") %></td>
            <td><%# Eval("TP_IsDefault").ToString() == "1" ? "默认 <a href='Mo_Manage.aspx?TPID=" + Eval("TP_ID") + "&amp;action=off'>取消</a>" : "<a href='Mo_Manage.aspx?TPID=" + Eval("TP_ID") + "&amp;action=on'>设为默认</a>" %></td>
            <td><a href="Mo_TemplateContent_Manage.aspx?TP_ID=<%# Eval("TP_ID") %>">模板</a>
                <a href="Mo_ModiNameDes.aspx?TPID=<%# Eval("TP_ID") %>">修改</a>
                <asp:LinkButton ID="copyBTN" runat="server" CommandArgument='<%# Eval("TP_ID") %>' OnClick="copyBTN_OnClick">复制</asp:LinkButton>
                <a href="Mo_Manage.aspx?TPID=<%# Eval("TP_ID") %>&amp;delaction=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    </form>
</body>
</html>
