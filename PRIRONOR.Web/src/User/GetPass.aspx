<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="GetPass.aspx.cs" Inherits="PRIRONOR.Web.User.GetPass" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>找回密码</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <p><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <asp:Panel ID="firstpanel" runat="server">
    <table cellpadding="4">
        <tr><td>用户名：</td><td><asp:TextBox ID="uname" runat="server" MaxLength="30"></asp:TextBox>
            <asp:RequiredFieldValidator ID="checkuanme" runat="server" ControlToValidate="uname" ErrorMessage="请输入用户名"></asp:RequiredFieldValidator></td></tr>
        <tr><td>密码提示问题：</td><td><asp:TextBox ID="passqst" runat="server" MaxLength="30"></asp:TextBox>
            <asp:RequiredFieldValidator ID="checkqst" runat="server" ControlToValidate="passqst" ErrorMessage="请输入密码提示问题"></asp:RequiredFieldValidator></td></tr>
        <tr><td>密码提示答案：</td><td><asp:TextBox ID="passkey" runat="server" MaxLength="30"></asp:TextBox>
            <asp:RequiredFieldValidator ID="checkkey" runat="server" ControlToValidate="passkey" ErrorMessage="请输入密码提示答案"></asp:RequiredFieldValidator></td></tr>
        <tr><td>电子邮箱：</td><td><asp:TextBox ID="email" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="checkemail" runat="server" ControlToValidate="email" ErrorMessage="请输入电子邮箱"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="checkemailformat" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮箱格式不正确"></asp:RegularExpressionValidator></td></tr>
        <tr><td></td><td><asp:Button ID="findBtn" runat="server" Text="下一步" OnClick="findBtn_Click" /></td></tr>
    </table>
    </asp:Panel>
    <asp:Panel ID="secpanel" runat="server" Visible="false">
    <table cellpadding="4">
        <tr><td>新密码：</td><td><asp:TextBox ID="newpwd" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
            <asp:RequiredFieldValidator ID="checknewpwd" runat="server" ControlToValidate="newpwd" ErrorMessage="请输入新密码"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="checknewpwdformat" runat="server" ControlToValidate="newpwd" ValidationExpression=".{3,20}" ErrorMessage="密码为3-20个字符"></asp:RegularExpressionValidator></td></tr>
        <tr><td>确认新密码：</td><td><asp:TextBox ID="newcpwd" runat="server" TextMode="Password" MaxLength="20"></asp:TextBox>
            <asp:CompareValidator ID="checknewpwdsame" runat="server" ControlToValidate="newcpwd" ControlToCompare="newpwd" ErrorMessage="两次输入的新密码不一致"></asp:CompareValidator>
            <asp:RequiredFieldValidator ID="checknewcpwd" runat="server" ControlToValidate="newcpwd" ErrorMessage="请再次输入新密码"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="checknewcpwdformat" runat="server" ControlToValidate="newcpwd" ValidationExpression=".{3,20}" ErrorMessage="密码为3-20个字符"></asp:RegularExpressionValidator></td></tr>
        <tr><td></td><td><asp:Button ID="changeBtn" runat="server" Text="修改密码" OnClick="changeBtn_Click" /></td></tr>
    </table>
    </asp:Panel>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
