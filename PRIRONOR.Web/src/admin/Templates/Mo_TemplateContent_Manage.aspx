<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="../../RalreVan/Web/admin/Templates/Mo_TemplateContent_Manage.aspx.cs" Inherits="RalreVan.Web.admin.Templates.Mo_TemplateContent_Manage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>模板管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>名称</th><th>方案</th><th>频道</th><th>类型</th><th>默认</th><th>操作</th></tr>
        <asp:Repeater ID="Templates_List" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("Mo_ID") %></td><td><%# Eval("Mo_Name") %></td><td><%# Eval("Mo_Tp") %></td><td><%# Eval("Mo_Channel") %></td><td><%# Eval("Mo_Type") %></td>
            <td><%# Eval("Mo_IsDefault").ToString() == "1" ? "是" : "否" %></td>
            <td><a href="Mo_TemplateContent_Modi.aspx?Mo_ID=<%# Eval("Mo_ID") %>&amp;channel=<%# Eval("Mo_Channel") %>&amp;type=<%# Eval("Mo_Type") %>">修改</a>
                <asp:LinkButton ID="copyBTN" runat="server" CommandArgument='<%# Eval("Mo_ID") %>' OnClick="copyBTN_OnClick">复制</asp:LinkButton>
                <asp:LinkButton ID="delBtn" runat="server" CommandArgument='<%# Eval("Mo_ID") %>' OnClick="delBtn_OnClick">删除</asp:LinkButton></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
