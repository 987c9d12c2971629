<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Channel_Class_Change.aspx.cs" Inherits="PRIRONOR.Web.admin.Class.Channel_Class_Change" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>移动类别</title>
</head>
<body>
    <form id="form1" runat="server">
    <div><%= channelBar %></div>
    <p>转移到：</p>
    <asp:ListBox ID="ClassList" runat="server" Rows="12"></asp:ListBox>
    <p><asp:Button ID="changeBtn" runat="server" Text="转移" OnClick="changeBtn_Click" />
        <asp:Button ID="changeResetBtn" runat="server" Text="返回" OnClick="changeResetBtn_Click" CausesValidation="false" /></p>
    </form>
</body>
</html>
