<%@ Page Language="C#" %>
<%-- No code file: shows the cookie cart of httphandler/Cartcooks.ashx, run with what this page was given (the product page's buy form: productID, productName, productSum, productVipPrice, brand; the cart's own form: newsum; pd to remove, all=del to clear). --%>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <script type="text/javascript" src="/Js/setAmount.js"></script>
    <title>购物车</title>
</head>
<body>
    <% Server.Execute("~/httphandler/Cartcooks.ashx"); Response.ContentType = "text/html"; %>
    <p><a href="/">继续购物</a></p>
</body>
</html>
