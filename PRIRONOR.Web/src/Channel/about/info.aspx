<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info.aspx.cs" Inherits="PRIRONOR.Web.Channel.about.info" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>关于我们 - <%= webname %></title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <p><a href="/"><%= webname %></a><%= manin %></p>
    <asp:Repeater ID="readutlist" runat="server">
        <ItemTemplate>
    <h3><%# Eval("Class_Name") %></h3>
    <ul><%# guide(Convert.ToInt32(Eval("Class_ID"))) %></ul>
        </ItemTemplate>
    </asp:Repeater>
    <asp:Repeater ID="renewdateil" runat="server">
        <ItemTemplate>
    <h1><%# Eval("aboutname") %></h1>
    <div><%# Eval("aboutdes") %></div>
        </ItemTemplate>
    </asp:Repeater>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
