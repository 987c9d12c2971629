<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="payAD.aspx.cs" Inherits="PRIRONOR.Web.admin.PayType.paydes" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>线下支付说明</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <textarea id="FCKeditor1" runat="server" rows="20" cols="80"></textarea>
    <p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
    </form>
</body>
</html>
