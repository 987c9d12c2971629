<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Print.aspx.cs" Inherits="PRIRONOR.Web.Product.Print" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= brandnames %>打印机</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <form id="form1" runat="server">
    <p>打印机品牌：<asp:Label ID="pbrand" runat="server"></asp:Label> <%= hckind %></p>
    <p>按耗材查找：<asp:DropDownList ID="hcs" runat="server"></asp:DropDownList> <asp:Button ID="Button1" runat="server" Text="查看" OnClick="Button1_Click" /></p>
    <asp:DataList ID="kindlist" runat="server" RepeatDirection="Horizontal">
        <ItemTemplate><a href="#k<%# Eval("Class_ID") %>"><%# Eval("Class_Name") %></a></ItemTemplate>
    </asp:DataList>
    <asp:Repeater ID="printlist" runat="server">
        <ItemTemplate>
    <h3 id="k<%# Eval("Class_ID") %>"><%# Eval("Class_Name") %></h3>
    <%# GetPrint(Eval("Class_ID").ToString()) %>
        </ItemTemplate>
    </asp:Repeater>
    </form>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
