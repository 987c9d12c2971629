<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Trade_Class_Sec.aspx.cs" Inherits="PRIRONOR.Web.admin.Brand.Trade_Class_Sec" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加打印机品牌</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label><asp:Label ID="parent_Label" runat="server"></asp:Label></td></tr>
        <tr><td>品牌名称：</td><td><asp:TextBox ID="tradeName" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tradeName" ErrorMessage="请输入品牌名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="addBtn" runat="server" Text="添 加" OnClick="addBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
