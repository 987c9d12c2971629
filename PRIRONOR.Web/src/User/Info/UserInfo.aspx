<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserInfo.aspx.cs" Inherits="PRIRONOR.Web.User.Info.UserInfo" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改资料</title>
    <script type="text/javascript">function checkDateTime(box) { if (box.value != "" && isNaN(Date.parse(box.value.replace(/-/g, "/")))) alert("出生日期的格式如 1980-01-01"); }</script>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>用户名：</td><td><asp:Label ID="uName" runat="server"></asp:Label></td></tr>
        <tr><td>电子邮箱：</td><td><asp:TextBox ID="email" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="email" ErrorMessage="请输入电子邮箱"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮箱格式不正确"></asp:RegularExpressionValidator></td></tr>
        <tr><td>密码提示问题：</td><td><asp:TextBox ID="question" runat="server" MaxLength="30"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="question" ErrorMessage="请输入密码提示问题"></asp:RequiredFieldValidator></td></tr>
        <tr><td>密码提示答案：</td><td><asp:TextBox ID="key" runat="server" MaxLength="30"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="key" ErrorMessage="请输入密码提示答案"></asp:RequiredFieldValidator></td></tr>
        <tr><td>性别：</td><td><asp:RadioButtonList ID="sex" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="男" Selected="True">男</asp:ListItem><asp:ListItem Value="女">女</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>真实姓名：</td><td><asp:TextBox ID="rname" runat="server" MaxLength="16"></asp:TextBox></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="tel" runat="server" MaxLength="25"></asp:TextBox></td></tr>
        <tr><td>地址：</td><td><asp:TextBox ID="addr" runat="server" MaxLength="100"></asp:TextBox></td></tr>
        <tr><td>QQ：</td><td><asp:TextBox ID="qq" runat="server" MaxLength="25"></asp:TextBox></td></tr>
        <tr><td>MSN：</td><td><asp:TextBox ID="msn" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>出生日期：</td><td><asp:TextBox ID="borndate" runat="server" MaxLength="30"></asp:TextBox></td></tr>
        <tr><td>传真：</td><td><asp:TextBox ID="fax" runat="server" MaxLength="25"></asp:TextBox></td></tr>
        <tr><td>邮编：</td><td><asp:TextBox ID="post" runat="server" MaxLength="25"></asp:TextBox></td></tr>
        <tr><td>主页：</td><td><asp:TextBox ID="homeurl" runat="server" MaxLength="150"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="修改" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
