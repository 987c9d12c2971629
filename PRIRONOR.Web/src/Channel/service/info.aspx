<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="info.aspx.cs" Inherits="PRIRONOR.Web.Channel.service.info" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>公告 - <%= webname %></title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <asp:Repeater ID="renewdateil" runat="server">
        <ItemTemplate>
    <h1><%# Eval("MT_Title") %></h1>
    <p><%# Eval("MT_Date") %></p>
    <div><%# Eval("MT_Content") %></div>
        </ItemTemplate>
    </asp:Repeater>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
