<%@ Page Language="C#" %>
<%-- No code file: the session cart is Shopping/iframeCart.aspx, shown in the frame with what this page was given (productID, productName, productSum, productVipPrice, brand; pd to remove). --%>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>购物车</title>
</head>
<body>
    <iframe name="cartFrame" src="iframeCart.aspx<%= Request.Url.Query %>" width="100%" height="400" frameborder="0"></iframe>
    <p><a href="/">继续购物</a> <a href="CheckBuy.aspx">去收银台</a></p>
</body>
</html>
