<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="iframeCart.aspx.cs" Inherits="PRIRONOR.Web.Shopping.iframeCart" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>购物车</title>
</head>
<body>
    <asp:Label ID="myCart" runat="server"></asp:Label>
</body>
</html>
