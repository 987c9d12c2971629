<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="CheckBuy.2.aspx.cs" Inherits="PRIRONOR.Web.Shopping.CheckBuy" %>
<%@ Register Src="~/controls/allHead.ascx" TagName="allHead" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>收银台</title>
</head>
<body>
    <form id="form1" runat="server">
    <uc1:allHead ID="allHead1" runat="server" />
    <h3>购物车</h3>
    <asp:Label ID="buyInfo" runat="server"></asp:Label>
    <p><a href="Cart.aspx">返回购物车</a></p>
    <asp:Panel ID="userInfoPanel" runat="server">
    <h3>收货人信息</h3>
    <asp:HiddenField ID="hidcar" runat="server" />
    <p><%= getred() %></p>
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>用户名：</td><td><asp:TextBox ID="lname" runat="server" MaxLength="20"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="lname" ErrorMessage="请输入用户名"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="checkusername" runat="server" ControlToValidate="lname" ValidationExpression="\S{2,20}" ErrorMessage="用户名为2-20个字符，不含空格"></asp:RegularExpressionValidator></td></tr>
        <tr><td>收货人姓名：</td><td><asp:TextBox ID="rname" runat="server" MaxLength="16"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="rname" ErrorMessage="请输入收货人姓名"></asp:RequiredFieldValidator></td></tr>
        <tr><td>联系电话：</td><td><asp:TextBox ID="tel" runat="server" MaxLength="20"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="tel" ErrorMessage="请输入联系电话"></asp:RequiredFieldValidator></td></tr>
        <tr><td>联系电话2：</td><td><asp:TextBox ID="tel2" runat="server" MaxLength="20"></asp:TextBox></td></tr>
        <tr><td>收货地址：</td><td><asp:TextBox ID="addr" runat="server" MaxLength="80"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="addr" ErrorMessage="请输入收货地址"></asp:RequiredFieldValidator></td></tr>
        <tr><td>邮政编码：</td><td><asp:TextBox ID="post" runat="server" MaxLength="20"></asp:TextBox></td></tr>
        <tr><td>电子邮箱：</td><td><asp:TextBox ID="email" runat="server" MaxLength="50"></asp:TextBox>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="电子邮箱格式不正确"></asp:RegularExpressionValidator></td></tr>
        <tr><td></td><td><asp:Button ID="btnst" runat="server" Text="保存为收货地址" OnClick="btnst_Click" /></td></tr>
        <tr><td>备注：</td><td><asp:TextBox ID="telldes" runat="server" TextMode="MultiLine" Rows="4" Columns="50"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="确认收货人信息" OnClick="modiBtn_Click" /></td></tr>
    </table>
    </asp:Panel>
    <asp:Panel ID="userBuyInfoPanel" runat="server" Visible="false">
    <h3>收货人信息</h3>
    <asp:Label ID="userInfoList" runat="server"></asp:Label>
    <h3>支付方式</h3>
    <asp:Label ID="paytype" runat="server"></asp:Label>
    <h3>配送公司</h3>
    <asp:Label ID="delivery" runat="server"></asp:Label>
    <h3>配送方式</h3>
    <asp:Label ID="lblpaypn" runat="server"></asp:Label>
    <p><asp:Button ID="orderGo" runat="server" Text="提交订单" OnClick="orderGo_Click" /></p>
    </asp:Panel>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
