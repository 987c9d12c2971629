<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="phyadd.aspx.cs" Inherits="PRIRONOR.Web.admin.Phybution.phyadd" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>物流公司</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>名称：</td><td><asp:TextBox ID="dname" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="dname" ErrorMessage="请输入名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>网址：</td><td><asp:TextBox ID="txturl" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td>说明：</td><td><asp:TextBox ID="ddes" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="txtphon" runat="server" MaxLength="20"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="Button1" runat="server" Text="添 加" OnClick="Button1_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
