<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="main.aspx.cs" Inherits="PRIRONOR.Web.Channel.help.main" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>帮助中心 - <%= webname %></title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <asp:Repeater ID="rehelplist" runat="server">
        <ItemTemplate>
    <h3><%# Eval("Class_Name") %></h3>
    <ul><%# guide(Convert.ToInt32(Eval("Class_ID"))) %></ul>
        </ItemTemplate>
    </asp:Repeater>
    <asp:Repeater ID="reshelp" runat="server">
        <ItemTemplate>
    <h2><%# Eval("Class_Name") %></h2>
    <ul><%# gethelp(Convert.ToInt32(Eval("Class_ID"))) %></ul>
        </ItemTemplate>
    </asp:Repeater>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
