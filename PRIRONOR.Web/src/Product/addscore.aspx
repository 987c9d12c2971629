<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="addscore.aspx.cs" Inherits="PRIRONOR.Web.Product.addscore" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>积分兑换</title>
</head>
<body>
    <uc1:allHead ID="allHead1" runat="server" />
    <form id="Form1" runat="server">
    <input type="hidden" id="hiddes" runat="server" />
    <input type="hidden" id="Hidcbox" runat="server" />
    <asp:HiddenField ID="htddid" runat="server" />
    <asp:HiddenField ID="hidcar" runat="server" />
    <table cellpadding="4">
        <tr><td>商品：</td><td><%= name %> <%= tyonam %>（<asp:Label ID="labnum" runat="server"></asp:Label>，每人限兑 <%= Sto %> 件）</td></tr>
        <tr><td>所需积分：</td><td><asp:Label ID="lblpro" runat="server"></asp:Label> 分/件</td></tr>
        <tr><td>兑换数量：</td><td><input type="text" id="txtnum" runat="server" maxlength="3" size="5" /> <asp:Label ID="lblsc" runat="server"></asp:Label></td></tr>
        <tr><td>我的积分：</td><td><asp:Label ID="lblusers" runat="server"></asp:Label></td></tr>
        <tr><td>收货地址：</td><td><%= getred() %></td></tr>
        <tr><td>收货人：</td><td><asp:TextBox ID="txtname" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="txtname" ErrorMessage="请输入收货人"></asp:RequiredFieldValidator></td></tr>
        <tr><td>电话：</td><td><asp:TextBox ID="txtphon" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtphon" ErrorMessage="请输入电话"></asp:RequiredFieldValidator></td></tr>
        <tr><td>地址：</td><td><asp:TextBox ID="txttest" runat="server" MaxLength="200"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="txttest" ErrorMessage="请输入地址"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="btnadd" runat="server" Text="兑换" OnClick="btnadd_Click1" /></td></tr>
    </table>
    </form>
    <uc1:allBottom ID="allBottom1" runat="server" />
</body>
</html>
