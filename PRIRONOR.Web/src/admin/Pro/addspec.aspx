<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="addspec.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.addspec" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加规格</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>规格名称：</td><td><asp:TextBox ID="ad_name" runat="server" MaxLength="20"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ad_name" ErrorMessage="请输入规格名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>备注：</td><td><asp:TextBox ID="ad_des" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredField2" runat="server" ControlToValidate="ad_des" ErrorMessage="请输入备注"></asp:RequiredFieldValidator></td></tr>
        <tr><td>规格值：</td><td><asp:TextBox ID="txtspace" runat="server" MaxLength="200"></asp:TextBox> (多个值用逗号分隔)
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="txtspace" ErrorMessage="请输入规格值"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="AdAddBtn" runat="server" Text="添 加" OnClick="AdAddBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
