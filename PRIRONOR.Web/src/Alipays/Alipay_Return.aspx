<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Alipay_Return.aspx.cs" Inherits="PRIRONOR.Web.Alipays.Alipay_Return" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>支付宝在线支付</title>
</head>
<body>
    <p><%= retstr %></p>
    <p><a href="../index.aspx">返回首页</a></p>
</body>
</html>
