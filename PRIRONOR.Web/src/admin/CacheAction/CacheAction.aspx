<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CacheAction.aspx.cs" Inherits="PRIRONOR.Web.admin.CacheAction.CacheAction" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>缓存管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <p><asp:LinkButton ID="cacheIndexBtn" runat="server" OnClick="cacheIndexBtn_Click">清除首页缓存</asp:LinkButton></p>
    <p><asp:LinkButton ID="cacheMsgBtn" runat="server" OnClick="cacheMsgBtn_Click">清除在线留言缓存</asp:LinkButton></p>
    </form>
</body>
</html>
