<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Pro.aspx.cs" Inherits="PRIRONOR.Web.Product.Pro" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>产品中心</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <form action="Pro.aspx" method="get">
        <input type="text" name="keywords" /> <input type="submit" value="搜索产品" />
    </form>
    <p>价格：<a href="Pro.aspx?proprice=1">0-49</a> <a href="Pro.aspx?proprice=2">50-99</a> <a href="Pro.aspx?proprice=3">100-149</a> <a href="Pro.aspx?proprice=4">150-199</a> <a href="Pro.aspx?proprice=5">200-399</a> <a href="Pro.aspx?proprice=6">400以上</a></p>
    <p>品牌：<asp:Repeater ID="listpinpai" runat="server"><ItemTemplate><a href="Pro.aspx?pinpaiid=<%# Eval("ID") %>&amp;kindname=<%# Server.UrlEncode(Eval("bandName").ToString()) %>"><%# Eval("bandName") %></a> </ItemTemplate></asp:Repeater></p>
    <p>产品<asp:Label ID="getkey" runat="server"></asp:Label>，共 <asp:Label ID="num" runat="server"></asp:Label> 件</p>
    <table cellpadding="4" border="1">
        <tr><th>名称</th><th>品牌</th><th>市场价</th><th>商城价</th><th>说明</th><th></th></tr>
        <asp:Repeater ID="prodcutlist" runat="server">
            <ItemTemplate>
        <tr><td><a href="ProInfo.aspx?id=<%# Eval("pro_id") %>"><%# Eval("pro_type") %></a></td><td><%# Eval("pro_brandName") %></td><td><%# Eval("pro_vipprice") %></td><td><%# Eval("pro_price") %></td>
            <td><%# GetDes(Eval("pro_des").ToString(), 50) %></td><td><%# GetP(Eval("status").ToString(), Eval("pro_price").ToString()) %>
                <a href="fav.ashx?pid=<%# Eval("pro_id") %>&amp;pname=<%# Server.UrlEncode(Eval("pro_type").ToString()) %>&amp;price=<%# Eval("pro_price") %>&amp;vipprice=<%# Eval("pro_vipprice") %>">加入收藏夹</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
