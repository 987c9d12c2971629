<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Product.aspx.cs" Inherits="PRIRONOR.Web.Product.Product" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head>
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>耗材</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <form action="Product.aspx" method="get">
        <input type="text" name="keywords" /> <input type="submit" value="搜索耗材" /> <a href="SProduct.aspx?come=yes">高级搜索</a>
    </form>
    <p>耗材 <asp:Label ID="getkey" runat="server"></asp:Label>，共 <asp:Label ID="num" runat="server"></asp:Label> 件</p>
    <table cellpadding="4" border="1">
        <tr><th>型号</th><th>类别</th><th>品牌</th><th>市场价</th><th>会员价</th><th>说明</th><th></th></tr>
        <asp:Repeater ID="prodcutlist" runat="server">
            <ItemTemplate>
        <tr><td><a href="ProductInfo.aspx?id=<%# Eval("id") %>"><%# Eval("hc_type") %></a></td><td><%# GetKindName(Eval("hc_kind").ToString()) %></td><td><%# GetBrandName(Eval("hc_brand").ToString()) %></td>
            <td><%# Eval("hc_marketprice") %></td><td><%# Eval("hc_vipprice") %></td><td><%# GetDes(Eval("hc_des").ToString(), 50) %></td><td><%# GetP(Eval("hc_stockstatus").ToString(), Eval("hc_vipprice").ToString()) %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
