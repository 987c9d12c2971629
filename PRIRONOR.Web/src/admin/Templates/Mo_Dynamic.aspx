<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Mo_Dynamic.2.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_Dynamic" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加动态页</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td>页面名称：</td><td><asp:TextBox ID="DynamicPageName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>动态名称：</td><td><asp:TextBox ID="txtDyname" runat="server" MaxLength="200"></asp:TextBox></td></tr>
        <tr><td>关键字：</td><td><asp:TextBox ID="txtkey" runat="server" MaxLength="200"></asp:TextBox></td></tr>
        <tr><td>所属分类：</td><td><asp:DropDownList ID="kindid" runat="server"></asp:DropDownList></td></tr>
        <tr><td>页面说明：</td><td><asp:TextBox ID="DynamicPageText" runat="server" TextMode="MultiLine" Rows="3" Columns="80"></asp:TextBox></td></tr>
        <tr><td>页面内容：</td><td><asp:TextBox ID="TemplateContent" runat="server" TextMode="MultiLine" Rows="20" Columns="80"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="addBtn" runat="server" Text="添加动态页" OnClick="addBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
