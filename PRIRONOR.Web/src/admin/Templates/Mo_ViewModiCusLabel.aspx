<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Mo_ViewModiCusLabel.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_ViewModiCusLabel" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>预览自定义标签</title>
</head>
<body>
    <%= msg %>
</body>
</html>
