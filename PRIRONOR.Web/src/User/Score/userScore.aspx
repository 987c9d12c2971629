<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="userScore.aspx.cs" Inherits="PRIRONOR.Web.User.Score.userScore" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>我的积分</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <p>我的积分：<asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <h3>积分规则</h3>
    <div><asp:Label ID="msgdes" runat="server"></asp:Label></div>
    </form>
</body>
</html>
