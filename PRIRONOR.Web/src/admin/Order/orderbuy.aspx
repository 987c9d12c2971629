<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="orderbuy.aspx.cs" Inherits="PRIRONOR.Web.admin.Order.orderbuy" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单发货</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>物流公司：</td><td><asp:Label ID="DBphy" runat="server"></asp:Label></td></tr>
        <tr><td>发货单号：</td><td><asp:TextBox ID="vipprice" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="发 货" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
