<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Index.aspx.cs" Inherits="PRIRONOR.Web.admin.Index" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>后台管理系统</title>
</head>
<body>
    <form id="Form1" runat="server">
    <table align="center" cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" Visible="false" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>用户名：</td><td><asp:TextBox ID="userloginname" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td>密&nbsp;&nbsp;码：</td><td><asp:TextBox ID="userloginpwd" runat="server" TextMode="Password" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td>验证码：</td><td><asp:TextBox ID="txtCheckCode" runat="server" MaxLength="5" Width="60px"></asp:TextBox>
            <img src="tools/CheckCode.aspx" alt="验证码" title="看不清？换一张" style="cursor:pointer" onclick="this.src='tools/CheckCode.aspx?'+Math.random()" /></td></tr>
        <tr><td></td><td><asp:ImageButton ID="login" runat="server" AlternateText="登录" ImageUrl="images/login.gif" OnClick="login_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
