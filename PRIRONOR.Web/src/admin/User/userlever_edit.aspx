<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="userlever_edit.aspx.cs" Inherits="PRIRONOR.Web.admin.User.userlever" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加会员等级</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>等级名称：</td><td><asp:TextBox ID="ad_name" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ad_name" ErrorMessage="请输入等级名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>折扣(%)：</td><td><asp:TextBox ID="ad_content" runat="server" MaxLength="3"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ad_content" ErrorMessage="请输入折扣"></asp:RequiredFieldValidator></td></tr>
        <tr><td>所需积分：</td><td><asp:TextBox ID="ad_url" runat="server" MaxLength="9"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ad_url" ErrorMessage="请输入所需积分"></asp:RequiredFieldValidator></td></tr>
        <tr><td>默认等级：</td><td><asp:RadioButton ID="ad_isuse" runat="server" GroupName="isdefault" Text="是" /> <asp:RadioButton ID="isuse_no" runat="server" GroupName="isdefault" Text="否" /></td></tr>
        <tr><td></td><td><asp:Button ID="AdAddBtn" runat="server" Text="添 加" OnClick="AdAddBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
