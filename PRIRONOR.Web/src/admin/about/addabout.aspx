<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="addabout.aspx.cs" Inherits="PRIRONOR.Web.admin.about.addabout" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>关于我们</title>
</head>
<body>
    <form id="form1" runat="server">
    <h3><%= name %>关于我们</h3>
    <p><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <table cellpadding="4">
        <tr><td>类别：</td><td><asp:DropDownList ID="DBlist" runat="server"></asp:DropDownList></td></tr>
        <tr><td>名称：</td><td><asp:TextBox ID="title" runat="server" MaxLength="30"></asp:TextBox>
            <asp:RequiredFieldValidator ID="validatecname" runat="server" ControlToValidate="title" ErrorMessage="请输入名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>内容：</td><td><textarea id="content" runat="server" rows="20" cols="80"></textarea></td></tr>
        <tr><td></td><td><asp:Button ID="actionbtn" runat="server" Text="保存" OnClick="actionbtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
