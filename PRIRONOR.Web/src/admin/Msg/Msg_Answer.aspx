<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Msg_Answer.aspx.cs" Inherits="PRIRONOR.Web.admin.Msg.Msg_Answer" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>回复留言</title>
</head>
<body>
    <form id="form1" runat="server">
    <p>留言：<asp:Label ID="msgTitle" runat="server"></asp:Label></p>
    <asp:HiddenField ID="id" runat="server" />
    <asp:HiddenField ID="flag" runat="server" />
    <p><textarea id="content" runat="server" rows="8" cols="80"></textarea></p>
    <p><asp:Button ID="backBtn" runat="server" Text="回复" OnClick="backBtn_Click" /></p>
    </form>
</body>
</html>
