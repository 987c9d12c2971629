<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pwd_Modi.aspx.cs" Inherits="PRIRONOR.Web.User.Info.Pwd_Modi" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改密码</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>旧密码：</td><td><asp:TextBox ID="oldpwd" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="oldpwd" ErrorMessage="请输入旧密码"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="oldpwd" ValidationExpression=".{3,20}" ErrorMessage="密码为3-20个字符"></asp:RegularExpressionValidator></td></tr>
        <tr><td>新密码：</td><td><asp:TextBox ID="newpwd" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="newpwd" ErrorMessage="请输入新密码"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator2" runat="server" ControlToValidate="newpwd" ValidationExpression=".{3,20}" ErrorMessage="密码为3-20个字符"></asp:RegularExpressionValidator></td></tr>
        <tr><td>确认新密码：</td><td><asp:TextBox ID="newcpwd" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="newcpwd" ControlToCompare="newpwd" ErrorMessage="两次输入的新密码不一致"></asp:CompareValidator>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="newcpwd" ErrorMessage="请再次输入新密码"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator3" runat="server" ControlToValidate="newcpwd" ValidationExpression=".{3,20}" ErrorMessage="密码为3-20个字符"></asp:RegularExpressionValidator></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="修改密码" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
