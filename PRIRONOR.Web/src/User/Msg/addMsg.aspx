<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="addMsg.aspx.cs" Inherits="PRIRONOR.Web.User.Msg.addMsg" %>
<%@ Register Src="~/User/userhead.ascx" TagName="userhead" TagPrefix="uc1" %>
<%@ Register Src="~/User/userLift.ascx" TagName="userLift" TagPrefix="uc1" %>
<%@ Register Src="~/controls/allBottom.ascx" TagName="allBottom" TagPrefix="uc1" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title><%= typename %></title>
</head>
<body>
    <form id="Form1" runat="server">
    <uc1:userhead ID="head" runat="server" />
    <uc1:userLift ID="lefts" runat="server" />
    <p><%= username %>，请填写您的<%= typename %>：</p>
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></td></tr>
        <tr><td>标题：</td><td><asp:TextBox ID="oldpwd" runat="server" MaxLength="25"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator6" runat="server" ControlToValidate="oldpwd" ErrorMessage="请输入标题"></asp:RequiredFieldValidator></td></tr>
        <tr><td>内容：</td><td><asp:TextBox ID="newpwd" runat="server" TextMode="MultiLine" Rows="6" Columns="50"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="newpwd" ErrorMessage="请输入内容"></asp:RequiredFieldValidator></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="提交" OnClick="modiBtn_Click" /></td></tr>
    </table>
    <uc1:allBottom ID="allBottom1" runat="server" />
    </form>
</body>
</html>
