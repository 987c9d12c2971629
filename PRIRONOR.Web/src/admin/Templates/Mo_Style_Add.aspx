<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="../../RalreVan/Web/admin/Templates/Mo_Style_Add.aspx.cs" Inherits="RalreVan.Web.admin.Templates.Mo_Style_Add" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加CSS样式</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server"></asp:Label></td></tr>
        <tr><td>样式名称：</td><td><asp:TextBox ID="cssName" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>文件名称：</td><td><asp:TextBox ID="cssFileName" runat="server" MaxLength="100"></asp:TextBox>.css</td></tr>
        <tr><td>模板方案：</td><td><asp:DropDownList ID="TP_List" runat="server"></asp:DropDownList><asp:Label ID="msgkind" runat="server"></asp:Label></td></tr>
        <tr><td>样式内容：</td><td><asp:TextBox ID="cssContent" runat="server" TextMode="MultiLine" Rows="20" Columns="80"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="addBtn" runat="server" Text="添加样式" OnClick="addBtn_Click" /><asp:Label ID="msgbtn" runat="server"></asp:Label></td></tr>
    </table>
    </form>
</body>
</html>
