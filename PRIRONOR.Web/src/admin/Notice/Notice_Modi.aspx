<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Notice_Modi.aspx.cs" Inherits="PRIRONOR.Web.admin.Notice.Notice_Modi" ValidateRequest="false" %>
<%@ Register Assembly="FredCK.FCKeditorV2" Namespace="FredCK.FCKeditorV2" TagPrefix="FCKeditorV2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改公告</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td>标题：</td><td><asp:TextBox ID="title" runat="server" MaxLength="50" Columns="60"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="title" ErrorMessage="请输入标题"></asp:RequiredFieldValidator></td></tr>
        <tr><td>内容：</td><td><FCKeditorV2:FCKeditor ID="FCKeditor1" runat="server"></FCKeditorV2:FCKeditor></td></tr>
        <tr><td></td><td><asp:Button ID="addBtn" runat="server" Text="修改" OnClick="addBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
