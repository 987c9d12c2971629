<%@ Page Language="C#" AutoEventWireup="false" CodeBehind="payshow.aspx.cs" Inherits="PRIRONOR.Web.tenpay.payshow" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>财付通支付</title>
</head>
<body>
    <form id="Form1" runat="server">
    </form>
</body>
</html>
