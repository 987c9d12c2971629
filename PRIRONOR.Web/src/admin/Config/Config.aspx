<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Config.aspx.cs" Inherits="PRIRONOR.Web.admin.Config.Config" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>网站配置</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="notice" runat="server" Visible="false" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>网站名称：</td><td><asp:TextBox ID="webName" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="webName" ErrorMessage="请输入网站名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>网站地址：</td><td><asp:TextBox ID="webUrl" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="webUrl" ErrorMessage="请输入网站地址"></asp:RequiredFieldValidator></td></tr>
        <tr><td>安装目录：</td><td><asp:TextBox ID="webInstallDir" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="webInstallDir" ErrorMessage="请输入安装目录"></asp:RequiredFieldValidator></td></tr>
        <tr><td>管理员：</td><td><asp:TextBox ID="webAdminName" runat="server"></asp:TextBox></td></tr>
        <tr><td>管理员邮箱：</td><td><asp:TextBox ID="webAdminEmail" runat="server"></asp:TextBox></td></tr>
        <tr><td>SMTP服务器：</td><td><asp:TextBox ID="emailsmtp" runat="server"></asp:TextBox></td></tr>
        <tr><td>邮箱密码：</td><td><asp:TextBox ID="emailpwd" runat="server"></asp:TextBox></td></tr>
        <tr><td>公司名称：</td><td><asp:TextBox ID="companyName" runat="server"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="companyName" ErrorMessage="请输入公司名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="companyTel" runat="server"></asp:TextBox></td></tr>
        <tr><td>传真：</td><td><asp:TextBox ID="companyFax" runat="server"></asp:TextBox></td></tr>
        <tr><td>QQ：</td><td><asp:TextBox ID="QQ" runat="server"></asp:TextBox></td></tr>
        <tr><td>地址：</td><td><asp:TextBox ID="companyAddr" runat="server"></asp:TextBox></td></tr>
        <tr><td>邮编：</td><td><asp:TextBox ID="companyPost" runat="server"></asp:TextBox></td></tr>
        <tr><td>银行账号：</td><td><asp:TextBox ID="companyBankNo" runat="server"></asp:TextBox></td></tr>
        <tr><td>开户银行：</td><td><asp:TextBox ID="companyBankName" runat="server"></asp:TextBox></td></tr>
        <tr><td>版权信息：</td><td><asp:TextBox ID="webCopyRight" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox></td></tr>
        <tr><td>积分比例：</td><td><asp:TextBox ID="score" runat="server"></asp:TextBox></td></tr>
        <tr><td>网站状态：</td><td><asp:RadioButtonList ID="webOpen" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="1" Selected="True">开放</asp:ListItem><asp:ListItem Value="0">关闭</asp:ListItem></asp:RadioButtonList></td></tr>
        <tr><td>关闭说明：</td><td><asp:TextBox ID="webCloseDes" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="saveBtn" runat="server" Text="保存设置" OnClick="saveBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
