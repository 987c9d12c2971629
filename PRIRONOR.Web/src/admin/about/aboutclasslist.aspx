<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="aboutclasslist.aspx.cs" Inherits="PRIRONOR.Web.admin.about.aboutclasslist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>关于我们类别</title>
</head>
<body>
    <form id="form1" runat="server">
    <div><%= channelBar %> <a href="aboutclass.aspx">添加关于我们类别</a></div>
    <%= allstr %>
    </form>
</body>
</html>
