<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Ad_Add.2.aspx.cs" Inherits="PRIRONOR.Web.admin.Ad.Ad_Add" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta http-equiv="Content-Type" content="text/html; charset=utf-8" />
    <title>添加广告</title>
</head>
<body>
    <form id="form1" runat="server">
    <p><asp:Label ID="msg" runat="server" ForeColor="Red"></asp:Label></p>
    <table cellpadding="4">
        <tr><td>广告名称：</td><td><asp:TextBox ID="ad_name" runat="server" MaxLength="20"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="ad_name" ErrorMessage="请输入广告名称"></asp:RequiredFieldValidator></td></tr>
        <tr><td>广告内容：</td><td><asp:TextBox ID="ad_content" runat="server" TextMode="MultiLine" Rows="4" Columns="60"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="ad_content" ErrorMessage="请输入广告内容"></asp:RequiredFieldValidator></td></tr>
        <tr><td>图片：</td><td><asp:CheckBox ID="isPic" runat="server" Text="图片广告" />
            <asp:TextBox ID="picPath" runat="server" MaxLength="100"></asp:TextBox> <asp:FileUpload ID="FileUpload1" runat="server" /></td></tr>
        <tr><td>宽×高：</td><td><asp:TextBox ID="ad_width" runat="server" Columns="6"></asp:TextBox> × <asp:TextBox ID="ad_height" runat="server" Columns="6"></asp:TextBox></td></tr>
        <tr><td>链接地址：</td><td><asp:TextBox ID="ad_url" runat="server" MaxLength="150"></asp:TextBox>
            <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="ad_url" ErrorMessage="请输入链接地址"></asp:RequiredFieldValidator></td></tr>
        <tr><td>说明：</td><td><asp:TextBox ID="ad_des" runat="server" TextMode="MultiLine" Rows="3" Columns="60"></asp:TextBox></td></tr>
        <tr><td>启用：</td><td><asp:CheckBox ID="ad_isuse" runat="server" Checked="true" /></td></tr>
        <tr><td></td><td><asp:Button ID="AdAddBtn" runat="server" Text="添加广告" OnClick="AdAddBtn_Click" /></td></tr>
    </table>
    </form>
</body>
</html>
