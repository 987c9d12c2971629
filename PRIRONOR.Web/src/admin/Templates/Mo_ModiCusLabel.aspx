<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" CodeBehind="Mo_ModiCusLabel.aspx.cs" Inherits="PRIRONOR.Web.admin.Templates.Mo_ModiCusLabel" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>修改自定义标签</title>
</head>
<body>
    <form id="form1" runat="server">
    <div id="msgDiv" runat="server">标签不存在或暂无任何标签类型！[<a href="Mo_CusLabelManage.aspx">标签管理</a>]</div>
    <table cellpadding="4">
        <tr><td colspan="2"><asp:Label ID="msg" runat="server"></asp:Label><%= LabelName %></td></tr>
        <tr><td>标签名称：</td><td>{@MT_<asp:TextBox ID="CusLabelName" runat="server" MaxLength="50"></asp:TextBox>}</td></tr>
        <tr><td>标签类型：</td><td><asp:DropDownList ID="CusLabelKind" runat="server"></asp:DropDownList></td></tr>
        <tr><td>标签描述：</td><td><asp:TextBox ID="CusLabelDes" runat="server" MaxLength="200"></asp:TextBox></td></tr>
        <tr><td>标签内容：</td><td><asp:TextBox ID="CusLabelContent" runat="server" TextMode="MultiLine" Rows="15" Columns="80"></asp:TextBox></td></tr>
        <tr><td></td><td><asp:Button ID="modiBtn" runat="server" Text="修改标签" OnClick="modiBtn_Click" />
            <asp:Button ID="viewBtn" runat="server" Text="预览" OnClick="viewBtn_Click" /> <a href="Mo_CusLabelManage.aspx">返回</a></td></tr>
    </table>
    </form>
</body>
</html>
