<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mo_ViewCusLabel.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_ViewCusLabel" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>预览自定义标签</title>
</head>
<body>
    <div><%: msgName %></div>
    <%= msg %>
</body>
</html>
