<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ColorPro.aspx.cs" Inherits="PRIRONOR.Web.Product.ColorPro" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>色带</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <p>色带<asp:Label ID="getkey" runat="server"></asp:Label></p>
    <ul>
        <asp:Repeater ID="sedai" runat="server">
            <ItemTemplate><li><a href="ProInfo.aspx?id=<%# Eval("pro_id") %>"><%# Eval("pro_type") %></a> <%# Eval("pro_brandName") %></li></ItemTemplate>
        </asp:Repeater>
    </ul>
    <ul>
        <asp:Repeater ID="sedaixin" runat="server">
            <ItemTemplate><li><a href="ProInfo.aspx?id=<%# Eval("pro_id") %>"><%# Eval("pro_type") %></a> <%# Eval("pro_brandName") %></li></ItemTemplate>
        </asp:Repeater>
    </ul>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
