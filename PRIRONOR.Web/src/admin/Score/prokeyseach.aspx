<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="prokeyseach.aspx.cs" Inherits="PRIRONOR.Web.admin.Score.prokeyseach" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>热门搜索关键词</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>关键词：</td><td><asp:TextBox ID="vipprice" runat="server" MaxLength="10"></asp:TextBox></td></tr>
        <tr><td>排序：</td><td><asp:TextBox ID="price" runat="server"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="保 存" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
