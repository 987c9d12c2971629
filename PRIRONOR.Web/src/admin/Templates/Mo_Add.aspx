<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="templates_edit.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_Add" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加模板方案</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td>方案名称：</td><td><asp:TextBox ID="ProgrammeName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>方案描述：</td><td><asp:TextBox ID="ProgrammeDes" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="addBtn" runat="server" Text="添加方案" OnClick="addBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
