<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UpdateCusColName.cs" Inherits="PRIRONOR.Web.admin.Article.UpdateCusColName" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>自定义类型名称</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:Label ID="msgcolname" runat="server"></asp:Label></p>
    <p><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <asp:HiddenField ID="colname" runat="server" />
    名称：<asp:TextBox ID="cuscol_name" runat="server" MaxLength="50"></asp:TextBox>
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="cuscol_name" ErrorMessage="请输入名称"></asp:RequiredFieldValidator>
    <asp:Button ID="AdAddBtn" runat="server" Text="修改" OnClick="cuscolAddBtn_Click" />
    </form>
</body>
</html>
