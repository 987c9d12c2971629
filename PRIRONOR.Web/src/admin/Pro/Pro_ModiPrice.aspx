<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro_ModiPrice.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.Pro_ModiPrice" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改商品价格</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>会员价：</td><td><asp:TextBox ID="vipprice" runat="server"></asp:TextBox></td></tr>
        <tr><td>市场价：</td><td><asp:TextBox ID="price" runat="server"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="修 改" OnClick="modiBtn_Click" /> <a href="Pro_Manage.aspx">返回商品列表</a></td></tr>
    </table>
    </form>
</body>
</html>
