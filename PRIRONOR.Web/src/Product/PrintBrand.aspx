<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PrintBrand.aspx.cs" Inherits="PRIRONOR.Web.Product.PrintBrand" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>打印机品牌</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <form id="form2" runat="server">
    <p>打印机品牌 <asp:Label ID="kind" runat="server"></asp:Label></p>
    <asp:DataList ID="brandlist" runat="server" RepeatColumns="5">
        <ItemTemplate><a href="Print.aspx?pbrandid=<%# Eval("Sec_Class_ID") %>&amp;kindid=<%# Server.UrlEncode(Request["classid"]) %>&amp;kindname=<%# Server.UrlEncode(Request["kindname"]) %>"><%# Eval("Class_Name") %></a></ItemTemplate>
    </asp:DataList>
    </form>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
