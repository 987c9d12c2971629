<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CouterIPOrTimes.aspx.cs" Inherits="PRIRONOR.Web.admin.Counter.CouterIPOrTimes" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>访问统计</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:Label ID="ipsum" runat="server"></asp:Label></p>
    <p><asp:Label ID="visitedsum" runat="server"></asp:Label></p>
    </form>
</body>
</html>
