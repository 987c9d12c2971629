<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdatePwd.aspx.cs" Inherits="PRIRONOR.Web.admin.AdminUser.UpdatePwd" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="adminName" runat="server" OnLoad="adminName_Load"></asp:Label>
            <asp:Label ID="lblError" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>原密码：</td><td><asp:TextBox ID="OldPwd" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="OldPwd" ErrorMessage="请输入原密码"></asp:RequiredFieldValidator></td></tr>
        <tr><td>新密码：</td><td><asp:TextBox ID="NewPwd" runat="server" TextMode="Password"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="NewPwd" ErrorMessage="请输入新密码"></asp:RequiredFieldValidator></td></tr>
        <tr><td>确认新密码：</td><td><asp:TextBox ID="NewPwdValidate" runat="server" TextMode="Password"></asp:TextBox>
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="NewPwdValidate" ControlToCompare="NewPwd" ErrorMessage="两次输入的密码不一致"></asp:CompareValidator>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="NewPwdValidate" ErrorMessage="请再次输入新密码"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="submit" runat="server" Text="修改密码" OnClick="submit_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
