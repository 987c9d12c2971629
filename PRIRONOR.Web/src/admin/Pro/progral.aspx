<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="progral.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.progral" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>积分兑换发货</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>收货人：</td><td><asp:Label ID="lebname" runat="server"></asp:Label></td></tr>
        <tr><td>电话：</td><td><asp:Label ID="lebphon" runat="server"></asp:Label></td></tr>
        <tr><td>地址：</td><td><asp:Label ID="lebstes" runat="server"></asp:Label></td></tr>
        <tr><td>物流公司：</td><td><asp:DropDownList ID="DBphy" runat="server"></asp:DropDownList></td></tr>
        <tr><td>发货单号：</td><td><asp:TextBox ID="vipprice" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="发 货" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
