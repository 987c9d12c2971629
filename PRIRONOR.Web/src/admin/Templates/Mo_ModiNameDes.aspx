<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Mo_ModiNameDes.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_ModiNameDes" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改模板方案</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server"></asp:Label></td></tr>
        <tr><td>方案名称：</td><td><asp:TextBox ID="ProgrammeName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>方案描述：</td><td><asp:TextBox ID="ProgrammeDes" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="ModiBtn" runat="server" Text="修改" OnClick="ModiBtn_Click" /> <a href="Mo_Manage.aspx">返回</a></td></tr>
    </table>
    </form>
</body>
</html>
