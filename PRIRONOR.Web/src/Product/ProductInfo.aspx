<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ProductInfo.aspx.cs" Inherits="PRIRONOR.Web.Product.ProductInfo" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>耗材信息</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <p><%= brandandprint %></p>
    <asp:Repeater ID="buyhc" runat="server">
        <ItemTemplate>
    <h1><%# Eval("hc_type") %></h1>
    <table cellpadding="4" border="1">
        <tr><td>编号</td><td><%# Eval("hc_type1") %></td></tr>
        <tr><td>类别</td><td><%# GetKindName(Eval("hc_kind").ToString()) %></td></tr>
        <tr><td>品牌</td><td><%# GetBrandName(Eval("hc_brand").ToString()) %></td></tr>
        <tr><td>市场价</td><td><%# Eval("hc_marketprice") %></td></tr>
        <tr><td>会员价</td><td><%# Eval("hc_vipprice") %></td></tr>
        <tr><td>库存</td><td><%# Eval("hc_stockstatus") %></td></tr>
    </table>
    <div><%# Eval("hc_des") %></div>
        </ItemTemplate>
    </asp:Repeater>
    <asp:Panel ID="printpanel" runat="server">
        <h2>适用打印机</h2>
        <asp:Repeater ID="plist" runat="server">
            <ItemTemplate>
        <h3><%# Eval("Class_Name") %></h3>
        <%# GetPrints(Eval("Class_ID").ToString(), printlist) %>
            </ItemTemplate>
        </asp:Repeater>
    </asp:Panel>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
