<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="BuyOrder.aspx.cs" Inherits="PRIRONOR.Web.Shopping.BuyOrder" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>订单已提交</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <p><asp:Label ID="msg" runat="server"></asp:Label></p>
    <p><asp:Label ID="ordermsg" runat="server"></asp:Label></p>
    <div><asp:Label ID="paymsg" runat="server"></asp:Label></div>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
