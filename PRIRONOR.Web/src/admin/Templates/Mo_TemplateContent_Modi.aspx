<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="../../RalreVan/Web/admin/Templates/Mo_TemplateContent_Modi.aspx.cs" Inherits="RalreVan.Web.admin.Templates.Mo_TemplateContent_Modi" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改模板</title>
</head>
<body>
    <form id="form1" runat="server">
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server"></asp:Label></td></tr>
        <tr><td>模板名称：</td><td><asp:TextBox ID="MO_Name" runat="server" MaxLength="50"></asp:TextBox></td></tr>
        <tr><td>模板方案：</td><td><asp:DropDownList ID="TP_List" runat="server"></asp:DropDownList><asp:Label ID="msgkind" runat="server"></asp:Label>
            <input type="hidden" id="channelBak" runat="server" /><input type="hidden" id="typeBak" runat="server" /></td></tr>
        <tr><td>模板内容：</td><td><asp:TextBox ID="templateContent" runat="server" TextMode="MultiLine" Rows="20" Columns="80"></asp:TextBox></td></tr>
        <tr><td>默认模板：</td><td><asp:CheckBox ID="isDefault" runat="server" /></td></tr>
        <tr><td></td><td><asp:Button ID="ModiBtn" runat="server" Text="修改模板" OnClick="ModiBtn_Click" />
            <asp:Button ID="viewBtn" runat="server" Text="预览" OnClick="viewBtn_Click" OnClientClick="var v=document.forms['view'];v.ProgrammeContent.value=document.getElementById('templateContent').value;v.submit();return false;" />
            <asp:Label ID="msgbtn" runat="server"></asp:Label></td></tr>
    </table>
    </form>
    <form name="view" action="Mo_ViewTemplateContent.aspx" method="post" target="_blank"><input type="hidden" name="ProgrammeContent" /></form>
</body>
</html>
