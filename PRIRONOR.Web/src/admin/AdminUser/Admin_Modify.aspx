<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Admin_Modify.aspx.cs" Inherits="PRIRONOR.Web.admin.AdminUser.Admin_Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改管理员</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server"></asp:Label></td></tr>
        <tr><td>登录名：</td><td><asp:TextBox ID="adminn" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td>真实姓名：</td><td><asp:TextBox ID="adminRealName" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td>性别：</td><td><asp:RadioButtonList ID="adminSex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1">男</asp:ListItem><asp:ListItem Value="0">女</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>密码：</td><td><asp:TextBox ID="adminPassword" runat="server" TextMode="Password" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="adminAdd" runat="server" Text="修改" OnClick="adminAdd_Click" />
            <a href="<%= url %>">返回</a></td></tr>
    </table>
    </form>
</body>
</html>
