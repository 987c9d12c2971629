<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ad_Pic.aspx.cs" Inherits="PRIRONOR.Web.admin.Ad.Ad_Pic" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>广告图片管理</title>
</head>
<body>
    <form id="form1" runat="server">
    <%= showContent %>
    <div><%= showPageText %></div>
    </form>
</body>
</html>
