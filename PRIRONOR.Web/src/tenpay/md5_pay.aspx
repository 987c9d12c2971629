<%@ Page Language="C#" AutoEventWireup="false" CodeBehind="MD5_pay.aspx.cs" Inherits="PRIRONOR.Web.tenpay.md5_pay" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>财付通支付</title>
</head>
<body>
    <form id="form1" runat="server">
    </form>
</body>
</html>
