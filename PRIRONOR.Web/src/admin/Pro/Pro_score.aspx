<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro_score.aspx.cs" Inherits="PRIRONOR.Web.admin.Pro.Pro_score" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>商品兑换积分</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>商品：</td><td><asp:Label ID="lblname" runat="server"></asp:Label></td></tr>
        <tr><td>兑换积分：</td><td><asp:TextBox ID="type1" runat="server"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="addBtn" runat="server" Text="保 存" OnClick="addBtn_Click" /> <a href="Pro_Manageso.aspx">积分商品列表</a></td></tr>
    </table>
    </form>
</body>
</html>
