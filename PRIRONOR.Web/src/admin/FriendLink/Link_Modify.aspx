<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Link_Modify.aspx.cs" Inherits="PRIRONOR.Web.admin.FriendLink.Link_Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改友情链接</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td>网站名称：</td><td><asp:TextBox ID="webname_text" runat="server" MaxLength="100"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="webname_text" ErrorMessage="请输入网站名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>网址：</td><td><asp:TextBox ID="url_text" runat="server" MaxLength="200"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="url_text" ErrorMessage="请输入网址"></asp:RequiredFieldValidator></td></tr>
        <tr><td>图片链接：</td><td><input type="checkbox" id="linktype_cb" runat="server" /> Logo：<asp:TextBox ID="logo_text" runat="server" MaxLength="200"></asp:TextBox></td></tr>
        <tr><td>站长：</td><td><asp:TextBox ID="webman_text" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>排序：</td><td><asp:TextBox ID="order_text" runat="server" Columns="6"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator4" runat="server" ControlToValidate="order_text" ErrorMessage="请输入排序号"></asp:RequiredFieldValidator>
            <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="order_text" ValidationExpression="\d+" ErrorMessage="排序号只能是数字"></asp:RegularExpressionValidator></td></tr>
        <tr><td></td><td><asp:Button ID="modi_btn" runat="server" Text="修改" OnClick="modi_btn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
