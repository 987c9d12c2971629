<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UserCart.aspx.cs" Inherits="PRIRONOR.Web.User.UserCart" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <script type="text/javascript" src="/Js/setAmount.js"></script>
    <title>我的购物车</title>
</head>
<body>
    <form id="Form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <p><%= username %> 的购物车</p>
    <%= myCart %>
    <p><input type="submit" name="buyBtn" value="更新购物数量" /></p>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
