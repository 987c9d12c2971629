<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Receiving_Modi.cs" Inherits="PRIRONOR.Web.User.Info.Receiving_Modi" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改收货地址</title>
</head>
<body>
    <form id="Form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <table cellpadding="4">
        <tr><td colspan="2"><%= username %> <asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>收货人：</td><td><asp:TextBox ID="txtname" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtname" ErrorMessage="请输入收货人"></asp:RequiredFieldValidator></td></tr>
        <tr><td>电子邮箱：</td><td><asp:TextBox ID="email" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮箱格式不正确"></asp:RegularExpressionValidator></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="tel" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="tel" ErrorMessage="请输入电话"></asp:RequiredFieldValidator></td></tr>
        <tr><td>地址：</td><td><asp:TextBox ID="addr" runat="server" MaxLength="100"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="addr" ErrorMessage="请输入地址"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:CheckBox ID="chudess" runat="server" Text="设为默认收货地址" /></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="修改" OnClick="modiBtn_Click" /></td></tr>
    </table>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
