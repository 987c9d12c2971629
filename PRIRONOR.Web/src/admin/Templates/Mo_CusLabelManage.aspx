<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mo_CusLabelManage.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_CusLabelManage" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>自定义标签管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4" border="1">
        <tr><th>ID</th><th>标签</th><th>描述</th><th>内容</th><th>类型</th><th>日期</th><th>操作</th></tr>
        <asp:Repeater ID="CusLabel_List" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("CusLabel_ID") %></td><td><%# Eval("CusLabel_Name") %></td><td><%# Eval("CusLabel_Des") %></td>
            <td><%# Server.HtmlEncode(CutString(Eval("CusLabel_Content").ToString())) %></td><td><%# GetKindName(Eval("CusLabel_Kind").ToString()) %></td><td><%# Eval("CusLabel_Date") %></td>
            <td><a href="Mo_ModiCusLabel.aspx?LabelID=<%# Eval("CusLabel_ID") %>">修改</a>
                <a href="Mo_ViewCusLabel.aspx?LabelID=<%# Eval("CusLabel_ID") %>&amp;LabelName=<%# Server.UrlEncode(Eval("CusLabel_Name").ToString()) %>" target="_blank">预览</a>
                <a href="Mo_CusLabelManage.aspx?LabelID=<%# Eval("CusLabel_ID") %>&amp;action=del">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
