<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SProduct.aspx.cs" Inherits="PRIRONOR.Web.Product.SProduct" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/Left.ascx" TagName="Left" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>耗材搜索</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <uc1:Left ID="Left1" runat="server" />
    <% if (!string.IsNullOrEmpty(Request.QueryString["pid"])) { %>
    <ul><%= GetPic() %></ul>
    <% } else { %>
    <form id="form1" runat="server">
    <asp:Panel ID="searchpanel" runat="server">
        类别 <asp:DropDownList ID="hcKind" runat="server"></asp:DropDownList>
        品牌 <asp:DropDownList ID="hcBrand" runat="server"></asp:DropDownList>
        打印机 <asp:DropDownList ID="pid" runat="server"></asp:DropDownList>
        关键字 <asp:TextBox ID="keywords" runat="server"></asp:TextBox>
        <asp:ImageButton ID="ImageButton1" runat="server" AlternateText="搜索" OnClick="ImageButton1_Click" />
    </asp:Panel>
    </form>
    <p><asp:Label ID="msgb" runat="server"></asp:Label> <asp:Label ID="kindname" runat="server"></asp:Label> <asp:Label ID="getkey" runat="server"></asp:Label>
        <asp:Label ID="forprint" runat="server"></asp:Label>，共 <asp:Label ID="num" runat="server"></asp:Label> 件</p>
    <table cellpadding="4" border="1">
        <tr><th>品牌</th><th>说明</th><th>市场价</th><th>会员价</th><th>节省</th><th></th></tr>
        <asp:Repeater ID="prodcutlist" runat="server">
            <ItemTemplate>
        <tr><td><a href="ProductInfo.aspx?id=<%# Eval("id") %>"><%# GetBrandName(Eval("hc_brand").ToString()) %></a></td><td><%# GetDes(Eval("hc_des").ToString(), 50) %></td>
            <td><%# Eval("hc_marketprice") %></td><td><%# Eval("hc_vipprice") %></td><td><%# Eval("hc_saveprice") %></td><td><%# GetP(Eval("hc_stockstatus").ToString(), Eval("hc_vipprice").ToString()) %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <div><%= ShowPageText %></div>
    <% } %>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
