<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="statiUserorder.aspx.cs" Inherits="PRIRONOR.Web.admin.Counter.statiUserorder" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>会员购物排行</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:DropDownList ID="kind" runat="server"></asp:DropDownList>
        <asp:Button ID="addArtBtn" runat="server" Text="统计" OnClick="addArtBtn_Click" /></p>
    <p><%= price %></p>
    <table cellpadding="4" border="1">
        <tr><th>排名</th><th>会员ID</th><th>会员等级</th><th>完成订单数</th><th>购物额</th></tr>
        <asp:Repeater ID="articles" runat="server">
            <ItemTemplate>
        <tr><td><%# Eval("row_number") %></td><td><%# Eval("o_UID") %></td><td><%# userOrder(Eval("o_UID").ToString()) %></td><td><%# intsum(Eval("o_UID").ToString()) %></td><td><%# SpaceVal(Eval("o_UID").ToString()) %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p><%= texts %></p>
    <div><%= ShowPageText %></div>
    </form>
</body>
</html>
